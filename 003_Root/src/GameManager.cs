/*
 * Runs one match. It picks a network backend, either a remote PlayRealNetworkBackend or a local
 * LoopBackNetworkBackend, and subscribes to its events. It builds a local command list that the
 * animator steps toward the backend's list, and it turns UI or console requests into commands that
 * are checked, appended and broadcast. When the backend reports whose turn it is, OnActionRequired
 * lets the local human act, runs a scripted tutorial turn or a robot, and may schedule a timed
 * automatic move. Start must run before any handler because it sets backend, ownId and animator;
 * OnDestroy removes the same subscriptions.
 */
using com.zenmerix.async;
using Opencoding.CommandHandlerSystem;
using Project.Scripts.IA;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class GameManager : Singleton<GameManager>
{
	/// <summary>
	/// Set once in Start. Many methods cast it to PlayRealNetworkBackend whenever usePlayReal is
	/// true, so the backend type and that flag must stay in step.
	/// </summary>
	private INetworkBackend backend;

	/// <summary>
	/// Local list that the view reads. The animator advances it toward the backend's list, and the
	/// command handlers append to it once Check returns no error.
	/// </summary>
	public CommandList commandList;

	public GameStateViewer GameStateViewer;

	public Version version;

	public string LocalGameID;

	private DataManager dataManager;

	/// <summary>
	/// Zero-based index of the local player. The backend numbers players from 1, hence the -1 in
	/// Start and the +1 when the seats are mapped. It stays null until Start, so reading .Value
	/// earlier would throw.
	/// </summary>
	private int? ownId = null;

	/// <summary>
	/// Handle of the pending timed auto-move started in OnActionRequired, which StopSkynet cancels.
	/// Robot runs started for other players are not stored here.
	/// </summary>
	private IEnumerator cancelableSkynet = null;

	/// <summary>
	/// UTC DateTime ticks at which the current auto-move countdown began. Together with the end
	/// ticks and skynetTurn, this lets a repeated report for the same round keep the original
	/// deadline.
	/// </summary>
	private long skynetWhenStartTicks = 0L;

	private long skynetWhenEndTicks = 0L;

	/// <summary>
	/// Round for which the countdown ticks were recorded; -1 means none has been recorded yet.
	/// </summary>
	private int skynetTurn = -1;

	/// <summary>
	/// Kept so that OnReconnectError can stop the connection watchdog.
	/// </summary>
	private Coroutine cancelableCheckConnection = null;

	private bool usePlayReal = true;

	/// <summary>
	/// Disconnects and app pauses set this to DESYNC. Action, reset and status-report events set it
	/// back to SYNC. CheckConnection polls it.
	/// </summary>
	private e_ConnectionStatus connectionStatus = e_ConnectionStatus.SYNC;

	private CommandListAnimator animator = null;

	/// <summary>
	/// Refresh only raises this flag, so several requests in one frame lead to a single view
	/// refresh in LateUpdate.
	/// </summary>
	private bool refreshRequested = false;

	/// <summary>
	/// Sum of the rounded seconds the smart robot has spent across its turns; it is only logged.
	/// </summary>
	private int IATotalTime = 0;

	public override void Awake()
	{
		base.Awake();
		// GameParams may be absent, and then the default of true (remote play) stays.
		if (Singleton<GameParams>.Get != null)
		{
			this.usePlayReal = Singleton<GameParams>.Get.UsePlayReal;
		}
	}

	private void Start()
	{
		// The methods marked with CommandHandler become console commands here; OnDestroy
		// unregisters them.
		CommandHandlers.RegisterCommandHandlers(this);
		// Input stays blocked while the backend is being set up. It is re-enabled further down,
		// and after that AnimateCommandList toggles it.
		Singleton<GameView>.Get.isInterractable = false;
		// Sets the static hasher that hashable commands use, including the chained hashes stored
		// in saves, so it must be set before any command is hashed.
		AHashableCommand.SHA = new SHA1CryptoServiceProvider();
		this.dataManager = Singleton<DataManager>.Get;
		if (this.usePlayReal)
		{
			this.backend = Singleton<PlayRealNetworkManager>.Get.GetNetworkBackend();
		}
		else
		{
			this.backend = new LoopBackNetworkBackend();
		}
		// These four events exist on both backends. The remote-only events are added just below
		// and must be removed in OnDestroy under the same condition.
		this.backend.OnActionRequired += OnActionRequired;
		this.backend.OnResetState += OnResetState;
		this.backend.OnPlayerReplaced += OnPlayerReplaced;
		this.backend.OnGameOver += OnGameOver;
		if (this.usePlayReal)
		{
			(this.backend as PlayRealNetworkBackend).Init();
			(this.backend as PlayRealNetworkBackend).OnEmote += OnEmote;
			(this.backend as PlayRealNetworkBackend).OnTarget += OnTarget;
			(this.backend as PlayRealNetworkBackend).OnPlayerPresenceUpdated += OnPlayerPresenceUpdated;
			(this.backend as PlayRealNetworkBackend).OnStatusReport += OnStatusReport;
			(this.backend as PlayRealNetworkBackend).OnDisconnect += OnDisconnect;
			(this.backend as PlayRealNetworkBackend).OnReconnect += OnReconnect;
			(this.backend as PlayRealNetworkBackend).OnReconnectError += OnReconnectError;
			// Converts the backend's one-based local id into the zero-based ownId.
			this.ownId = ((this.backend as PlayRealNetworkBackend).GetLocalPlayerId() - 1);
		}
		else
		{
			(this.backend as LoopBackNetworkBackend).Init(Singleton<GameParams>.Get.NbPlayersTotal);
			// In local play the human is always index 0, and the loopback backend is created for
			// the total player count from GameParams.
			this.ownId = new int?(0);
		}
		// SetPlayerIDGameView expects a one-based id.
		this.SetPlayerIDGameView(this.ownId.Value + 1);
		// The backend's own list, which may already hold commands when a game is resumed.
		CommandList currentCommandList = this.backend.GetCurrentCommandList();
		Debug.Log("GameManager: initializing command list from cache... got " + currentCommandList.Count() + " command(s)");
		Singleton<GameView>.Get.isInterractable = true;
		// The local list starts empty. It is filled either by FastForward from a save or, command
		// by command, by the animator.
		this.commandList = new CommandList();
		// A save is looked up only in remote play and only when the backend already holds
		// commands.
		if (this.usePlayReal && currentCommandList.Count() > 0)
		{
			// Saves are keyed by game id and player id, the same keys SaveCurrentGame and
			// DeleteCurrentGame use.
			GameSave gameSave = this.dataManager.LoadGame((this.backend as PlayRealNetworkBackend).GetCurrentGameId(), (this.backend as PlayRealNetworkBackend).GetPlayer().w_w_w_id.ToString());
			if (gameSave != null)
			{
				(this.backend as PlayRealNetworkBackend).SetCurrentSerializedData(gameSave.backendSerializedData);
				currentCommandList = this.backend.GetCurrentCommandList();
				Debug.Log("GameManager: updating command list from save... got " + currentCommandList.Count() + " command(s)");
				// Jumps the local list straight to the command whose chained hash was saved, so
				// moves already seen are not animated again. If the hash is not found, only a
				// warning is logged and startup goes on.
				if (!this.commandList.FastForward(currentCommandList, gameSave.chainedHashString))
				{
					global::UnityEngine.Debug.LogWarning("Replay: could not find requested hash " + gameSave.chainedHashString + "!");
				}
			}
		}
		// The animator treats commandList as the source to advance and the backend list as the
		// target to reach.
		this.animator = new CommandListAnimator(this.commandList, currentCommandList);
		// Animation starts after 2 seconds if the save already restored commands, otherwise at
		// once.
		this.StartCoroutine(this.AnimateCommandList((this.commandList.Count() <= 0) ? 0 : 2));
		if (this.usePlayReal)
		{
			// Remote play only: the watchdog polls every 5 s, the loading screen is checked every
			// 0.5 s from 0.1 s on, and the first keep-alive goes out after 30 s.
			this.cancelableCheckConnection = this.StartCoroutine(this.CheckConnection());
			base.InvokeRepeating("CheckLoadingScreen", 0.1f, 0.5f);
			base.Invoke("KeepAlive", 30f);
		}
		Singleton<PopupManager>.Get.HidePopup();
		// Also sets LocalGameID, which OnReconnectError reports in local play.
		this.StartMatchAnalytics();
	}

	private void CheckLoadingScreen()
	{
		// The loading screen stays up until the local list holds at least one command.
		if (this.commandList.Count() > 0)
		{
			// The repeat is cancelled before the hide call, so the hide and the music change
			// happen only once.
			base.CancelInvoke("CheckLoadingScreen");
			Singleton<LoadingScreenManager>.Get.HideSceneAsync_WithHandShake(delegate
			{
				SoundManager.Get.ChangeMusicWithFade("ingame", 1f);
			});
		}
	}

	public IEnumerator CheckConnection()
	{
		// Counts consecutive checks that found DESYNC; a SYNC check resets it, and any other
		// status leaves it unchanged.
		int nbConsecutiveDesync = 0;
		while (true)
		{
			switch (this.connectionStatus)
			{
			case e_ConnectionStatus.DESYNC:
				nbConsecutiveDesync++;
				Singleton<NoConnexionOverlayManager>.Get.Display();
				break;
			case e_ConnectionStatus.SYNC:
				nbConsecutiveDesync = 0;
				Singleton<NoConnexionOverlayManager>.Get.Hide();
				break;
			}
			// Gives up on the 11th consecutive DESYNC check, about 50 s after the first one at the
			// 5 s interval. OnReconnectError also stops this coroutine through its stored handle.
			if (nbConsecutiveDesync > 10)
			{
				Debug.LogWarning("CheckConnection: giving up...");
				this.OnReconnectError();
				break;
			}
			yield return new WaitForSeconds(5f);
		}
        yield break;
	}

	/// <summary>
	/// Runs for the whole match. Each outer pass applies pending backend commands one at a time,
	/// then re-enables input.
	/// </summary>
	public IEnumerator AnimateCommandList(float startDelay)
	{
		if (startDelay > 0f)
		{
			yield return new WaitForSeconds(startDelay);
		}
		while (true)
		{
			// While the local list is behind the target, input is blocked and a single command is
			// applied per step.
			while (!this.animator.IsSourceCaughtUp())
			{
				if (Singleton<GameView>.Get.isInterractable)
				{
					Singleton<GameView>.Get.isInterractable = false;
					Debug.Log("* isInterractable is now FALSE");
				}
				ICommand lastCommand = this.animator.FastForwardSourceOnce();
				// The delay applies only when more commands remain. The last command of a batch
				// goes straight on to re-enabling input without waiting.
				if (!this.animator.IsSourceCaughtUp())
				{
					this.Refresh();
					if (lastCommand is AEffect)
					{
						// For an effect command, the sound of the last card played to a village is
						// played, as computed from the local list.
						Card lastCardPlayedInVillage = GameEngine.Get.ComputeEvents<Card>(this.commandList, 0, e_Evaluation.LastCardPlayedVillage);
						if (lastCardPlayedInVillage != null)
						{
							Singleton<GameView>.Get.PlayCardEffectSound(lastCardPlayedInVillage);
						}
					}
					// Each step waits 1.5 s, except PassEffect and, in remote play, StartTurn,
					// which move on next frame. Example batch StartTurn, PlayCardToVillage,
					// EndTurn in remote play: next frame, then 1.5 s, then no wait because EndTurn
					// is last.
					if ((!this.usePlayReal || !(lastCommand is StartTurn)) && !(lastCommand is PassEffect))
					{
						yield return new WaitForSeconds(1.5f);
					}
					else
					{
						yield return null;
					}
				}
			}
			// Input is re-enabled and the view refreshed once per catch-up, not every frame.
			if (!Singleton<GameView>.Get.isInterractable)
			{
				Singleton<GameView>.Get.isInterractable = true;
				this.Refresh();
				Debug.Log("* isInterractable is now TRUE");
			}
			yield return null;
		}
	}

	private void LateUpdate()
	{
		// Performs at most one view refresh per frame, after the frame's Update calls.
		if (this.refreshRequested)
		{
			this._Refresh();
			this.refreshRequested = false;
		}
	}

	private void RefreshTimer(long _totalTime, long _remainingTime)
	{
		// The view may already be gone during teardown. In the damped path, both values are in
		// milliseconds.
		if (Singleton<GameView>.Get != null)
		{
			Singleton<GameView>.Get.SetRefreshTimer(_totalTime, _remainingTime);
		}
	}

	private void _Refresh()
	{
		if (Singleton<GameView>.Get != null)
		{
			Singleton<GameView>.Get.Refresh();
		}
	}

	private void DeleteCurrentGame()
	{
		// Called only in remote play, because it relies on the cast.
		PlayRealNetworkBackend playRealNetworkBackend = this.backend as PlayRealNetworkBackend;
		this.dataManager.DeleteGame(playRealNetworkBackend.GetCurrentGameId(), playRealNetworkBackend.GetPlayer().w_w_w_id.ToString());
	}

	private void SaveCurrentGame()
	{
		PlayRealNetworkBackend playRealNetworkBackend = this.backend as PlayRealNetworkBackend;
		// Nothing is saved when there is no current game or the list is empty.
		if (!playRealNetworkBackend.HasCurrentGame() || playRealNetworkBackend.GetCurrentCommandList().Count() == 0)
		{
			Debug.LogWarning("GameManager: can't save game (null or zero)...");
			return;
		}
		// Stores the head's chained hash (argument 8) together with the serialized backend data.
		// Start later restores that data and fast-forwards to this hash.
		string chainedHashString = playRealNetworkBackend.GetCurrentCommandList().GetHead().GetChainedHashString(8);
		this.dataManager.SaveGame(playRealNetworkBackend.GetCurrentGameId(), playRealNetworkBackend.GetPlayer().w_w_w_id.ToString(), chainedHashString, this.version, playRealNetworkBackend.GetCurrentSerializedData());
	}

	public bool IsUsingPlayReal()
	{
		return this.usePlayReal;
	}

	/// <summary>
	/// _neededPlayerID is one-based. The method fills in names and maps each on-screen slot to a
	/// zero-based player index so that slot 0 always shows the local player. Example: 3 players
	/// with local id 2 gives slots 0, 1 and 2 showing players 1, 0 and 2. Player counts outside 2
	/// to 4, or ids out of range, leave the village ids untouched.
	/// </summary>
	public void SetPlayerIDGameView(int _neededPlayerID)
	{
		int nbPlayers = 0;
		// Remote play marks every seat as human and uses backend names. Local play shows the saved
		// solo pseudo in seat 0 and marks the others as robots named by index.
		if (this.usePlayReal)
		{
			nbPlayers = (this.backend as PlayRealNetworkBackend).GetNbPlayers();
			for (int i = 0; i < nbPlayers; i++)
			{
				Singleton<GameView>.Get.PlayerView[i].PlayerPseudo = (this.backend as PlayRealNetworkBackend).GetPlayerByLocalId(i).name;
				Singleton<GameView>.Get.UpdateIAStatus(i, e_ReplacedBy.HUMAN);
				Debug.Log("Player " + i + " pseudo : " + Singleton<GameView>.Get.PlayerView[i].PlayerPseudo);
			}
		}
		else
		{
			nbPlayers = this.backend.GetNbPlayers();
			Singleton<GameView>.Get.PlayerView[0].PlayerPseudo = Singleton<DataManager>.Get.LoadLastSoloPseudo();
			for (int j = 1; j < nbPlayers; j++)
			{
				Singleton<GameView>.Get.PlayerView[j].PlayerPseudo = "IA " + j;
				Singleton<GameView>.Get.UpdateIAStatus(j, e_ReplacedBy.ROBOT);
				Debug.Log("Player " + j + " pseudo : " + Singleton<GameView>.Get.PlayerView[j].PlayerPseudo);
			}
		}
		// MainPlayerID is zero-based, and SendScore compares it with score entries.
		Singleton<GameView>.Get.MainPlayerID = _neededPlayerID - 1;
		if (nbPlayers == 2)
		{
			if (_neededPlayerID == 1)
			{
				Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID = 0;
				Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID = 1;
			}
			else if (_neededPlayerID == 2)
			{
				Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID = 1;
				Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID = 0;
			}
			Debug.Log("GameView.Get.PlayerView[0].VillageView.PlayerID : " + Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID);
			Debug.Log("GameView.Get.PlayerView[1].VillageView.PlayerID : " + Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID);
		}
		else if (nbPlayers == 3)
		{
			if (_neededPlayerID == 1)
			{
				Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID = 0;
				Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID = 2;
				Singleton<GameView>.Get.PlayerView[2].VillageView.PlayerID = 1;
			}
			else if (_neededPlayerID == 2)
			{
				Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID = 1;
				Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID = 0;
				Singleton<GameView>.Get.PlayerView[2].VillageView.PlayerID = 2;
			}
			else if (_neededPlayerID == 3)
			{
				Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID = 2;
				Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID = 1;
				Singleton<GameView>.Get.PlayerView[2].VillageView.PlayerID = 0;
			}
			Debug.Log("GameView.Get.PlayerView[0].VillageView.PlayerID : " + Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID);
			Debug.Log("GameView.Get.PlayerView[1].VillageView.PlayerID : " + Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID);
			Debug.Log("GameView.Get.PlayerView[2].VillageView.PlayerID : " + Singleton<GameView>.Get.PlayerView[2].VillageView.PlayerID);
		}
		else if (nbPlayers == 4)
		{
			if (_neededPlayerID == 1)
			{
				Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID = 0;
				Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID = 2;
				Singleton<GameView>.Get.PlayerView[2].VillageView.PlayerID = 1;
				Singleton<GameView>.Get.PlayerView[3].VillageView.PlayerID = 3;
			}
			else if (_neededPlayerID == 2)
			{
				Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID = 1;
				Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID = 3;
				Singleton<GameView>.Get.PlayerView[2].VillageView.PlayerID = 2;
				Singleton<GameView>.Get.PlayerView[3].VillageView.PlayerID = 0;
			}
			else if (_neededPlayerID == 3)
			{
				Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID = 2;
				Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID = 0;
				Singleton<GameView>.Get.PlayerView[2].VillageView.PlayerID = 3;
				Singleton<GameView>.Get.PlayerView[3].VillageView.PlayerID = 1;
			}
			else if (_neededPlayerID == 4)
			{
				Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID = 3;
				Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID = 1;
				Singleton<GameView>.Get.PlayerView[2].VillageView.PlayerID = 0;
				Singleton<GameView>.Get.PlayerView[3].VillageView.PlayerID = 2;
			}
			Debug.Log("GameView.Get.PlayerView[0].VillageView.PlayerID : " + Singleton<GameView>.Get.PlayerView[0].VillageView.PlayerID);
			Debug.Log("GameView.Get.PlayerView[1].VillageView.PlayerID : " + Singleton<GameView>.Get.PlayerView[1].VillageView.PlayerID);
			Debug.Log("GameView.Get.PlayerView[2].VillageView.PlayerID : " + Singleton<GameView>.Get.PlayerView[2].VillageView.PlayerID);
			Debug.Log("GameView.Get.PlayerView[3].VillageView.PlayerID : " + Singleton<GameView>.Get.PlayerView[3].VillageView.PlayerID);
		}
	}

	[CommandHandler(Description = "Ask me anything")]
	public object Ask(int _playerID, e_Evaluation _question)
	{
		// Evaluates the question over the local list for the given player. A null answer is logged
		// but still returned.
		object obj = GameEngine.Get.ComputeEvents<object>(this.commandList, _playerID, _question);
		if (obj == null)
		{
			Debug.LogError("Answer : ERROR - object is null");
		}
		return obj;
	}

	[CommandHandler(Description = "Refesh")]
	public void Refresh()
	{
		this.refreshRequested = true;
	}

	[CommandHandler(Description = "Start game")]
	public void StartGame(int _players, bool _isExtensionEnabled = true, e_GameType _eGameType = e_GameType.Union, short _firstPlayer = 0)
	{
		// The seed spans the full int range (the upper bound is exclusive) and is logged for
		// reproduction.
		int seed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
		Debug.Log("-- seed -- : " + seed);
		StartGame startGame = new StartGame(_players, _isExtensionEnabled, seed, Singleton<GameParams>.Get.UseTutorial, _eGameType, _firstPlayer);
		string error = startGame.Check(GameEngine.Get, this.commandList);
		// Check returns an empty string for a valid command and a message otherwise; rejected
		// commands are logged and dropped.
		if (error.Length == 0)
		{
			this.commandList.Add(startGame);
		}
		else
		{
			Debug.LogWarning("Error : " + error);
		}
		// Commit and broadcast run whether or not StartGame was added.
		this.backend.Commit(this.commandList);
		if (this.usePlayReal)
		{
			(this.backend as PlayRealNetworkBackend).StateBoradcast(0, this.commandList);
		}
	}

	[CommandHandler(Description = "Start turn")]
	public void StartTurn()
	{
		// Only appended locally; no commit or broadcast happens here.
		StartTurn startTurn = new StartTurn();
		string error = startTurn.Check(GameEngine.Get, this.commandList);
		if (error.Length == 0)
		{
			this.commandList.Add(startTurn);
		}
		else
		{
			Debug.LogWarning("Error : " + error);
		}
	}

	[CommandHandler(Description = "End turn ")]
	public void EndTurn(bool commit = true)
	{
		EndTurn endTurn = new EndTurn();
		string error = endTurn.Check(GameEngine.Get, this.commandList);
		if (error.Length == 0)
		{
			this.commandList.Add(endTurn);
		}
		else
		{
			Debug.LogWarning("Error : " + error);
		}
		// With commit left at true, the turn is committed and, in remote play, saved, even if
		// EndTurn was rejected.
		if (commit)
		{
			this.CommitTurnAndSetOutcome(this.commandList);
			if (this.usePlayReal)
			{
				this.SaveCurrentGame();
			}
		}
	}

	public void SendScore()
	{
		if (this.usePlayReal)
		{
			PlayerScoreDetails[] sortedScores = GameEngine.Get.ComputeEvents<PlayerScoreDetails[]>(this.backend.GetCurrentCommandList(), 0, e_Evaluation.GetSortedFormattedScore);
			for (int i = 0; i < sortedScores.Length; i++)
			{
				if (Singleton<GameView>.Get.MainPlayerID == sortedScores[i].PlayerID)
				{
					// Counts as a winner when its total equals the first sorted entry's total, so
					// ties share the win. Example: totals 40, 40, 35 make the first two players
					// winners.
					bool isWinner = sortedScores[i].PlayerScore.TotalScore == sortedScores[0].PlayerScore.TotalScore;
					(this.backend as PlayRealNetworkBackend).APISendScore(sortedScores[i].PlayerScore.TotalScore, isWinner);
				}
			}
		}
	}

	/// <summary>
	/// Remote play only. The list is broadcast first. If the engine says the game has ended,
	/// one-based player ids with their totals are reported in sorted order.
	/// </summary>
	private void ResetAndSetOutcome(CommandList listToCommit)
	{
		(this.backend as PlayRealNetworkBackend).StateBoradcast(0, listToCommit);
		if (GameEngine.Get.ComputeEvents<bool>(listToCommit, 0, e_Evaluation.IsEnd))
		{
			PlayerScoreDetails[] sortedScores = GameEngine.Get.ComputeEvents<PlayerScoreDetails[]>(listToCommit, 0, e_Evaluation.GetSortedFormattedScore);
			List<Tuple<int, int>> scores = (from playerScore in sortedScores
			select new Tuple<int, int>(playerScore.PlayerID + 1, playerScore.PlayerScore.TotalScore)).ToList();
			(this.backend as PlayRealNetworkBackend).GameOver(scores);
		}
	}

	public void CommitTurnAndSetOutcome(CommandList listToCommit)
	{
		// Cancels any pending timed auto-move first, so it cannot commit again after this turn.
		this.StopSkynet();
		this.backend.CommitTurn(listToCommit);
		if (this.usePlayReal)
		{
			this.ResetAndSetOutcome(listToCommit);
		}
	}

	/// <summary>
	/// playerId is one-based. Robots pass forPlayerId + 1 to commit a turn on that player's behalf.
	/// </summary>
	public void CommitTurnAndSetOutcome(CommandList listToCommit, int playerId)
	{
		this.StopSkynet();
		this.backend.CommitTurn(listToCommit, playerId);
		if (this.usePlayReal)
		{
			this.ResetAndSetOutcome(listToCommit);
		}
	}

	[CommandHandler(Description = "Play a card to the council")]
	public void PlayCardToCouncil(int _playerID, int _cardID)
	{
		PlayCardToCouncil playCardToCouncil = new PlayCardToCouncil(_playerID, _cardID);
		// Same path as the other move handlers: validate against the local list, append, then
		// broadcast the whole list in remote play.
		string error = playCardToCouncil.Check(GameEngine.Get, this.commandList);
		if (error.Length == 0)
		{
			this.commandList.Add(playCardToCouncil);
			if (this.usePlayReal)
			{
				(this.backend as PlayRealNetworkBackend).StateBoradcast(0, this.commandList);
			}
		}
		else
		{
			Debug.LogWarning("Error : " + error);
		}
	}

	[CommandHandler(Description = "Play a card to the village")]
	public void PlayCardToVillage(int _playerID, int _cardID, bool _isVisible = true)
	{
		PlayCardToVillage playCardToVillage = new PlayCardToVillage(_playerID, _cardID, _isVisible);
		string error = playCardToVillage.Check(GameEngine.Get, this.commandList);
		if (error.Length == 0)
		{
			this.commandList.Add(playCardToVillage);
			if (this.usePlayReal)
			{
				(this.backend as PlayRealNetworkBackend).StateBoradcast(0, this.commandList);
			}
		}
		else
		{
			Debug.LogWarning("Error : " + error);
		}
	}

	[CommandHandler(Description = "Activate effect")]
	public void ActivateEffect(int PlayerID, AEffect effect)
	{
		// The caller's effect object is changed before checking, even if Check rejects it.
		effect.PlayerID = PlayerID;
		string error = effect.Check(GameEngine.Get, this.commandList);
		if (error.Length == 0)
		{
			this.commandList.Add(effect);
			if (this.usePlayReal)
			{
				(this.backend as PlayRealNetworkBackend).StateBoradcast(0, this.commandList);
			}
		}
		else
		{
			Debug.LogWarning("Error : " + error);
		}
	}

	[CommandHandler(Description = "Activate effect")]
	public void PassEffect()
	{
		PassEffect passEffect = new PassEffect();
		string error = passEffect.Check(GameEngine.Get, this.commandList);
		if (error.Length == 0)
		{
			this.commandList.Add(passEffect);
			if (this.usePlayReal)
			{
				(this.backend as PlayRealNetworkBackend).StateBoradcast(0, this.commandList);
			}
		}
		else
		{
			Debug.LogWarning("Error : " + error);
		}
	}

	[CommandHandler(Description = "Draw a RANDOM card from the deck")]
	public void DrawRandomCardFromDeck(int _playerID)
	{
		DrawRandomCardFromDeck drawRandomCardFromDeck = new DrawRandomCardFromDeck(_playerID);
		// The draw is validated and recorded like any other move. The card itself is chosen by the
		// engine when the command is evaluated.
		string error = drawRandomCardFromDeck.Check(GameEngine.Get, this.commandList);
		if (error.Length == 0)
		{
			this.commandList.Add(drawRandomCardFromDeck);
			if (this.usePlayReal)
			{
				(this.backend as PlayRealNetworkBackend).StateBoradcast(0, this.commandList);
			}
		}
		else
		{
			Debug.LogWarning("Error : " + error);
		}
	}

	[CommandHandler(Description = "Pick a specified card from the reserve")]
	public void DrawCardFromReserve(int _playerID, int _cardID)
	{
		DrawCardFromReserve drawCardFromReserve = new DrawCardFromReserve(_playerID, _cardID);
		string error = drawCardFromReserve.Check(GameEngine.Get, this.commandList);
		if (error.Length == 0)
		{
			this.commandList.Add(drawCardFromReserve);
			if (this.usePlayReal)
			{
				(this.backend as PlayRealNetworkBackend).StateBoradcast(0, this.commandList);
			}
		}
		else
		{
			Debug.LogWarning("Error : " + error);
		}
	}

	public void OnEmote(int _playerID, e_EmoteType _eEmoteType)
	{
		Singleton<GameView>.Get.DisplayEmote(_playerID, _eEmoteType);
	}

	public void OnTarget(float ptrX, float ptrY)
	{
		// Targets received from others are shown at z 0, while SendCoopTarget shows local ones at
		// z -0.08, each for 2 seconds.
		Singleton<GameView>.Get.DisplayCoopTarget(new Vector3(ptrX, ptrY), 2f);
	}

	public void KeepAlive()
	{
		if (this.usePlayReal)
		{
			// Sends an empty broadcast under the one-based local id and reschedules itself every
			// 60 s, so the chain runs only in remote play.
			int localPlayerId = (this.backend as PlayRealNetworkBackend).GetLocalPlayerId();
			(this.backend as PlayRealNetworkBackend).EmptyBoradcast(localPlayerId);
			base.Invoke("KeepAlive", 60f);
		}
	}

	public void DisplayEmote(int _playerID, e_EmoteType _eEmoteType)
	{
		// The emote is shown locally first, then sent to the others in remote play.
		this.OnEmote(_playerID, _eEmoteType);
		if (this.usePlayReal)
		{
			(this.backend as PlayRealNetworkBackend).EmoteBoradcast(_playerID, _eEmoteType);
		}
	}

	[CommandHandler(Description = "Send Coop Target")]
	public void SendCoopTarget(int _playerID, float _positionX, float _positionY)
	{
		Singleton<GameView>.Get.DisplayCoopTarget(new Vector3(_positionX, _positionY, -0.08f), 2f);
		if (this.usePlayReal)
		{
			(this.backend as PlayRealNetworkBackend).TargetBoradcast(_playerID, _positionX, _positionY);
		}
	}

	[CommandHandler(Description = "Skynet")]
	private IEnumerator StartSkynet(int id, float seconds, bool smart = false, bool tidyView = false)
	{
		if (seconds > 0f)
		{
			yield return new WaitForSeconds(seconds);
		}
		if (tidyView)
		{
			Singleton<GameView>.Get.isInterractable = false;
			Singleton<GameView>.Get.TidyView();
		}
		if (smart)
		{
			this.StartCoroutine(this.RunSmartRobot(id - 1));
		}
		else
		{
			this.RunDumbRobot(id - 1);
		}
        yield break;
	}

	private void StopSkynet()
	{
		// Stops only the stored timed auto-move. Robot coroutines already running are not
		// affected.
		if (this.cancelableSkynet != null)
		{
			this.StopCoroutine(this.cancelableSkynet);
			this.cancelableSkynet = null;
		}
	}

	public IEnumerator RunSmartRobot(int forPlayerId = -1)
	{
		// -1 means the robot plays for the local player.
		if (forPlayerId < 0)
		{
			forPlayerId = this.ownId.Value;
		}
		CommandList initialCommandList = this.backend.GetCurrentCommandList();
		CommandList bestCommands = null;
		Stopwatch timer = new Stopwatch();
		timer.Start();
		bool killedTimer = false;
		// Search depth is 3 with hard IA, 1 otherwise.
		int maxDepth = (!Singleton<GameParams>.Get.UseHardIA) ? 1 : 3;
		// Each enumerated list replaces the best so far, one per frame. After 25 s, Abort(false)
		// is called once; the loop still runs until the enumeration ends, and the last list
		// yielded is kept.
		foreach (CommandList commands in SmartRobot.PlayFor(forPlayerId, initialCommandList, maxDepth))
		{
			bestCommands = commands;
			if (!killedTimer)
			{
				if (timer.Elapsed.TotalSeconds > 25.0)
				{
					SmartRobot.Abort(false);
					killedTimer = true;
				}
			}
			yield return null;
		}
		timer.Stop();
		this.IATotalTime += (int)Math.Round(timer.Elapsed.TotalSeconds);
		Debug.Log(string.Concat(new object[]
		{
			"SmartRobot: T: ",
			timer.Elapsed.TotalSeconds,
			" TT: ",
			this.IATotalTime,
			" K: ",
			killedTimer,
			"."
		}));
		// The rounded list starts from the initial backend list, and the search result is replayed
		// onto it.
		CommandList roundedCommandList = new CommandList(initialCommandList);
		if (bestCommands != null)
		{
			// Steps toward the best line one command at a time and stops at the first EndTurn, so
			// at most one turn of the search result is used.
			while (!roundedCommandList.GetHead().IsEqualTo(bestCommands.GetHead()))
			{
				roundedCommandList.FastForward(bestCommands, 1);
				if (roundedCommandList.GetHead().GetCommand() is EndTurn)
				{
					break;
				}
			}
		}
		// The dumb robot then continues from the rounded list; a null result keeps the rounded
		// list unchanged.
		CommandList dumbUpdates = DumbRobot.PlayFor(forPlayerId, roundedCommandList, false);
		if (dumbUpdates != null)
		{
			roundedCommandList = dumbUpdates;
		}
		// Commits under the one-based id, saves in remote play, then lets the animator show the
		// turn.
		this.CommitTurnAndSetOutcome(roundedCommandList, forPlayerId + 1);
		if (this.usePlayReal)
		{
			this.SaveCurrentGame();
		}
		this.animator.FastForwardTarget(roundedCommandList);
        yield break;
	}

	public void RunDumbRobot(int forPlayerId = -1)
	{
		if (forPlayerId < 0)
		{
			forPlayerId = this.ownId.Value;
		}
		// Synchronous: the dumb robot plays a whole action from the backend's current list.
		CommandList commandListAfterAction = DumbRobot.PlayFor(forPlayerId, this.backend.GetCurrentCommandList(), true);
		this.CommitTurnAndSetOutcome(commandListAfterAction, forPlayerId + 1);
		if (this.usePlayReal)
		{
			this.SaveCurrentGame();
		}
		this.animator.FastForwardTarget(commandListAfterAction);
	}

	public void OnActionRequired(CommandList remoteCommandList, PlayerTurnInfos playerTurnInfos)
	{
		// The new remote list becomes the animation target, and any pending auto-move is cancelled
		// before the turn is evaluated.
		this.animator.FastForwardTarget(remoteCommandList);
		this.StopSkynet();
		if (this.usePlayReal)
		{
			this.connectionStatus = e_ConnectionStatus.SYNC;
			this.SaveCurrentGame();
		}
		// playerId is one-based, while ownId is zero-based.
		if (playerTurnInfos.playerId - 1 == this.ownId)
		{
			long ticksDelay = 0L;
			long ticksTimer = 0L;
			if (playerTurnInfos.totalTime > 0L)
			{
				Debug.Log("GameManager: remaining time: " + playerTurnInfos.remainingTime + "/" + playerTurnInfos.totalTime);
			}
			// With turn damping, the local player is given an automatic move after a computed
			// delay in milliseconds.
			if (playerTurnInfos.turnDamping)
			{
				int currentTurnCount = GameEngine.Get.ComputeEvents<int>(remoteCommandList, 0, e_Evaluation.CurrentRound);
				long allowedTimePerPlayer = playerTurnInfos.totalTime / this.backend.GetNbPlayers();
				// Expects 11, 9 or 7 turns for 2, 3 or 4 players. Example: total 1,800,000 with 3
				// players gives 600,000 per player and 66,666 per turn. That is below the 90,000
				// cap, so if the remaining time is larger, the delay is about 65,999 ms after the
				// 0.99 factor.
				int averageTurnCount = 15 - this.backend.GetNbPlayers() * 2;
				long optimalTimePerTurn = allowedTimePerPlayer / averageTurnCount;
				// A repeated report for the same round keeps the stored deadline. The delay
				// becomes the time left until the end, and the timer shows the original span;
				// DateTime ticks divided by 10,000 give milliseconds.
				if (this.skynetWhenStartTicks > 0L && this.skynetTurn == currentTurnCount)
				{
					Debug.LogWarning(string.Concat(new object[]
					{
						"skynetWhenStart: ",
						this.skynetWhenStartTicks,
						" skynetWhenEnd: ",
						this.skynetWhenEndTicks,
						" DateTime.UtcNow.Ticks: ",
						DateTime.UtcNow.Ticks
					}));
					ticksDelay = (this.skynetWhenEndTicks - DateTime.UtcNow.Ticks) / 10000L;
					ticksTimer = (this.skynetWhenEndTicks - this.skynetWhenStartTicks) / 10000L;
				}
				else
				{
					ticksDelay = (int)(Math.Min(Math.Min(optimalTimePerTurn, 90000L), playerTurnInfos.remainingTime) * 0.99f);
					ticksTimer = ticksDelay;
					// Records the deadline in DateTime ticks, at 10,000 ticks per millisecond,
					// together with the round it belongs to.
					this.skynetWhenStartTicks = DateTime.UtcNow.Ticks;
					this.skynetWhenEndTicks = this.skynetWhenStartTicks + ticksDelay * 10000L;
					this.skynetTurn = currentTurnCount;
				}
				// No auto-move is scheduled once the game has ended. The auto-move runs the dumb
				// robot with a tidied view, and the delay is turned into seconds.
				if (!GameEngine.Get.ComputeEvents<bool>(remoteCommandList, 0, e_Evaluation.IsEnd))
				{
					Debug.Log("GameManager: time damping is desired. Skynet will activate in " + ticksDelay + "ms...");
					this.cancelableSkynet = this.StartSkynet(playerTurnInfos.playerId, ticksDelay / 1000f, false, true);
					this.StartCoroutine(this.cancelableSkynet);
				}
			}
			else
			{
				// Without damping, the timer shows the backend's remaining and total times as
				// given.
				ticksDelay = playerTurnInfos.remainingTime;
				ticksTimer = playerTurnInfos.totalTime;
			}
			if (this.usePlayReal)
			{
				this.RefreshTimer(ticksTimer, ticksDelay);
			}
			else
			{
				// In local play the timer is given the fixed values 2 and 1.
				this.RefreshTimer(2L, 1L);
			}
		}
		// A local game begins on the first action event that finds the local list empty: StartGame
		// runs with GameParams settings and first player 0.
		if (!this.usePlayReal && this.commandList.Count() == 0)
		{
			int nbPlayersTotal = this.backend.GetNbPlayers();
			Debug.Log("GameManager: performing StartGame for " + nbPlayersTotal + " player(s)...");
			this.StartGame(nbPlayersTotal, Singleton<GameParams>.Get.UseExtension, Singleton<GameParams>.Get.GameType, 0);
			this.Refresh();
		}
		else if (playerTurnInfos.playerId - 1 != this.ownId)
		{
			if (Singleton<GameParams>.Get.UseTutorial)
			{
				Debug.Log(string.Concat(new object[]
				{
					"GameManager: TUTO will now play (localPayerId - 1: ",
					playerTurnInfos.playerId - 1,
					", ownId: ",
					this.ownId,
					")!"
				}));
				this.PlayIATuto();
			}
			else
			{
				Debug.Log(string.Concat(new object[]
				{
					"GameManager: IA will now play (localPayerId - 1: ",
					playerTurnInfos.playerId - 1,
					", ownId: ",
					this.ownId,
					")!"
				}));
				this.StartCoroutine(this.StartSkynet(playerTurnInfos.playerId, 0f, !this.usePlayReal, false));
			}
		}
		else
		{
			Debug.Log(string.Concat(new object[]
			{
				"GameManager: uuuman! Thou must now play thy game (localPayerId - 1: ",
				playerTurnInfos.playerId - 1,
				", ownId: ",
				this.ownId,
				")!"
			}));
			// On the local player's own remote turn, the list is broadcast when its head is not an
			// EndTurn or the engine names this player as current. Otherwise the received list is
			// committed again.
			if (this.usePlayReal && remoteCommandList.Count() > 0)
			{
				EndTurn endTurn = remoteCommandList.GetHead().GetCommand() as EndTurn;
				int currentPlayerId = GameEngine.Get.ComputeEvents<int>(remoteCommandList, 0, e_Evaluation.CurrentPlayerID);
				if (endTurn == null || currentPlayerId == this.ownId)
				{
					(this.backend as PlayRealNetworkBackend).StateBoradcast(0, remoteCommandList);
				}
				else
				{
					Debug.LogWarning("My turn has already been played! Re-commiting my turn...");
					this.CommitTurnAndSetOutcome(remoteCommandList);
				}
			}
		}
	}

	private void OnReconnectError()
	{
		Debug.LogWarning("GameManager: OnReconnectError");
		// Relies on the watchdog handle set in Start for remote play. The overlay is hidden
		// because the popup below replaces it.
		base.StopCoroutine(this.cancelableCheckConnection);
		Singleton<NoConnexionOverlayManager>.Get.Hide();
		string gameId = "0";
		if (Singleton<GameParams>.Get.UsePlayReal)
		{
			gameId = (Singleton<PlayRealNetworkManager>.Get.GetNetworkBackend() as PlayRealNetworkBackend).GetCurrentGameId();
		}
		// Logs a match stop for a network error. The player count is 1 in the tutorial or local
		// play, and the total player count in remote play.
		Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.MATCH_STOP, Singleton<Amplitude_SDK>.Get.CreateMatchStop("game_quit", (!Singleton<GameParams>.Get.UsePlayReal) ? Singleton<GameManager>.Get.LocalGameID : gameId, "Game", (float)((DateTime.Now - Singleton<GameView>.Get.DateTimeGameBoot).TotalSeconds), (!Singleton<GameParams>.Get.UseTutorial) ? ((!Singleton<GameParams>.Get.UsePlayReal) ? 1 : Singleton<GameParams>.Get.NbPlayersTotal) : 1, "network_error", true, "online").GetDico());
		// Confirming the popup returns to the Home scene.
		Singleton<PopupManager>.Get.DisplayPopup(global::I2.Loc.ScriptLocalization.Get("CAT_LOBBY_FRIENDS_HALL/DISCONNECTED"), global::I2.Loc.ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_DURING_GAME"), delegate
		{
			Singleton<LoadingScreenManager>.Get.LoadSceneAsync("Home", null);
			Singleton<PopupManager>.Get.HidePopup();
		}, "OK");
	}

	private void OnReconnect()
	{
		// Only logs; the status goes back to SYNC through the next action, reset or status report.
		Debug.LogWarning("GameManager: OnReconnect");
	}

	private void OnDisconnect(bool fatal)
	{
		Debug.LogWarning("GameMaanger: OnDisconnect. Fatal? " + fatal);
		// A non-fatal disconnect shows the overlay and leaves recovery to the watchdog. A fatal
		// one sends the player straight to the Home scene.
		if (!fatal)
		{
			this.connectionStatus = e_ConnectionStatus.DESYNC;
			Singleton<NoConnexionOverlayManager>.Get.Display();
		}
		else
		{
			Singleton<PopupManager>.Get.DisplayPopup(global::I2.Loc.ScriptLocalization.Get("CAT_LOBBY_FRIENDS_HALL/DISCONNECTED"), global::I2.Loc.ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_FORCE_DISCONNECT"), delegate
			{
				Singleton<LoadingScreenManager>.Get.LoadSceneAsync("Home", null);
				Singleton<PopupManager>.Get.HidePopup();
			}, "OK");
		}
	}

	private void PlayIATuto()
	{
		// Builds a scripted turn for player index 1 on a list made from the backend's list. The
		// commands are added without Check, then committed with id 1.
		CommandList commandList = new CommandList(this.backend.GetCurrentCommandList());
		int currentRound = GameEngine.Get.ComputeEvents<int>(this.backend.GetCurrentCommandList(), 0, e_Evaluation.CurrentRound);
		commandList.Add(new StartTurn());
		int[] pickedCardIds = new int[2];
		// Each pass takes the first non-Sanglier card whose id differs from pickedCardIds[0]. The
		// hand is the same both times, so the second pass yields the next such card after the
		// first pick.
		for (int i = 0; i < 2; i++)
		{
			CardGroup cardsInHand = GameEngine.Get.ComputeEvents<CardGroup>(commandList, 1, e_Evaluation.GetCardsInHand);
			foreach (Card card in cardsInHand.GetAllCards())
			{
				if (card.CardType == e_CardType.Sanglier)
				{
					continue;
				}
				if (card.CardID != pickedCardIds[0])
				{
					pickedCardIds[i] = card.CardID;
					break;
				}
			}
		}
		// Rounds 0 to 5 each have a fixed script. In any other round, only StartTurn and EndTurn
		// are committed.
		switch (currentRound)
		{
		case 0:
			commandList.Add(new PlayCardToVillage(1, pickedCardIds[0], true));
			break;
		case 1:
			commandList.Add(new PlayCardToCouncil(1, pickedCardIds[0]));
			commandList.Add(new PlayCardToVillage(1, pickedCardIds[1], true));
			commandList.Add(new PassEffect());
			commandList.Add(new DrawRandomCardFromDeck(1));
			commandList.Add(new DrawRandomCardFromDeck(1));
			break;
		case 2:
			commandList.Add(new PlayCardToCouncil(1, pickedCardIds[0]));
			commandList.Add(new PlayCardToVillage(1, pickedCardIds[1], true));
			commandList.Add(new PassEffect());
			commandList.Add(new DrawRandomCardFromDeck(1));
			commandList.Add(new DrawRandomCardFromDeck(1));
			break;
		case 3:
			commandList.Add(new PlayCardToCouncil(1, pickedCardIds[0]));
			// Round 3 plays the Sanglier card from hand to the village and targets the first
			// council card with its effect.
			commandList.Add(new PlayCardToVillage(1, GameEngine.Get.ComputeEvents<CardGroup>(commandList, 1, e_Evaluation.GetCardsInHand).GetAllCards().ToList<Card>().Find((Card x) => x.CardType == e_CardType.Sanglier).CardID, true));
			commandList.Add(new SanglierEffect(1, new List<int>
			{
				GameEngine.Get.ComputeEvents<CardGroup>(commandList, 1, e_Evaluation.GetCardsInCouncil).GetAllCards().First<Card>().CardID
			}));
			commandList.Add(new DrawRandomCardFromDeck(1));
			commandList.Add(new DrawRandomCardFromDeck(1));
			break;
		case 4:
			commandList.Add(new PlayCardToCouncil(1, pickedCardIds[0]));
			commandList.Add(new PlayCardToVillage(1, pickedCardIds[1], true));
			commandList.Add(new PassEffect());
			commandList.Add(new DrawRandomCardFromDeck(1));
			commandList.Add(new DrawRandomCardFromDeck(1));
			break;
		case 5:
			commandList.Add(new PlayCardToVillage(1, pickedCardIds[0], true));
			commandList.Add(new PassEffect());
			// Round 5 adds a TransformBlaireau with an empty transformation list.
			commandList.Add(new TransformBlaireau(1, new List<Tuple<int, e_CardType>>()));
			break;
		}
		commandList.Add(new EndTurn());
		this.backend.CommitTurn(commandList, 1);
		this.animator.FastForwardTarget(commandList);
	}

	public void OnResetState(CommandList remoteCommandList)
	{
		// A full state reset counts as resynchronised and becomes the new animation target.
		this.connectionStatus = e_ConnectionStatus.SYNC;
		this.animator.FastForwardTarget(remoteCommandList);
	}

	[CommandHandler(Description = "OnPlayerPresenceUpdated")]
	public void OnPlayerPresenceUpdated(int playerId, e_Presence presence)
	{
		Debug.Log("GameManager: player presence updated: " + playerId + " = " + presence);
		// Presence ids are one-based, and the view takes zero-based indices.
		Singleton<GameView>.Get.UpdatePlayerStatus(playerId - 1, presence);
	}

	public void OnStatusReport(StatusReport report)
	{
		// Any status report marks the connection as synchronised.
		this.connectionStatus = e_ConnectionStatus.SYNC;
	}

	public void OnPlayerReplaced(int playerId, e_ReplacedBy replacedBy)
	{
		// A replacement of the local player is only logged; other seats update their view status.
		if (playerId - 1 == this.ownId)
		{
			switch (replacedBy)
			{
			case e_ReplacedBy.ROBOT:
				Debug.Log("GameManager: I was replaced by a robot!");
				break;
			case e_ReplacedBy.HUMAN:
				Debug.Log("GameManager: I was replaced by a human!");
				break;
			}
		}
		else
		{
			Singleton<GameView>.Get.UpdateIAStatus(playerId - 1, replacedBy);
			Debug.Log("GameManager: playr replaced " + playerId + " = " + replacedBy);
		}
	}

	public void OnGameOver(bool completed)
	{
		Debug.Log("GameManager: GAME IS OVER! Completed: " + completed + ".");
		// Deletes the save so that a finished game is not resumed by Start.
		if (this.usePlayReal)
		{
			this.DeleteCurrentGame();
		}
	}

	public void LeaveGame()
	{
		PlayRealNetworkBackend playRealNetworkBackend = this.backend as PlayRealNetworkBackend;
		// Saves before leaving, while the backend still holds the current game.
		if (this.usePlayReal)
		{
			this.SaveCurrentGame();
		}
		if (playRealNetworkBackend != null)
		{
			playRealNetworkBackend.LeaveGame();
		}
	}

	public void ForfeitGame()
	{
		PlayRealNetworkBackend playRealNetworkBackend = this.backend as PlayRealNetworkBackend;
		// Unlike LeaveGame, this forfeits first and saves afterwards.
		if (playRealNetworkBackend != null)
		{
			playRealNetworkBackend.ForfeitGame();
		}
		if (this.usePlayReal)
		{
			this.SaveCurrentGame();
		}
	}

	public bool CanLeaveGameAsync()
	{
		PlayRealNetworkBackend playRealNetworkBackend = this.backend as PlayRealNetworkBackend;
		// True only for a remote backend in asynchronous game mode.
		return playRealNetworkBackend != null && playRealNetworkBackend.GetCurrentGameMode() == GameConfiguration.GameMode.ASYNCHRONOUS;
	}

	[CommandHandler]
	public void LoadAvatar(int dowId, Image img, PlayRealNetworkBackend playRealBackend)
	{
		// Players not found, or not of the expected type, get no avatar.
		com.zenmerix.Player player = playRealBackend.GetPlayerById(dowId) as com.zenmerix.Player;
		if (player == null)
		{
			return;
		}
		com.zenmerix.Avatar avatar = player.avatar;
		// The URL is built from the avatar's image name when it is not empty, otherwise from its
		// id.
		string imgUrl = (!avatar.image.Equals(string.Empty)) ? ("https://www.boardgame-portal.example/images/avatars/" + avatar.image) : ("https://uploads.avatar-store.example/avatars/" + avatar.id);
		Debug.Log(imgUrl);
		this.StartCoroutine(this.GetSpriteAvatar(imgUrl, delegate(Sprite sprite)
		{
			// A null sprite from a failed download leaves the image unchanged.
			if (sprite != null)
			{
				img.sprite = sprite;
			}
		}));
	}

	private IEnumerator GetSpriteAvatar(string _imgUrl, Action<Sprite> _spriteCallback)
	{
		using (WWW aux_www = new WWW(_imgUrl))
		{
			yield return aux_www;
			// A failed download gives no sprite, so the avatar keeps its image.
			if (!string.IsNullOrEmpty(aux_www.error))
			{
				_spriteCallback(null);
				yield break;
			}
			// The sprite covers the whole downloaded texture, with a centred pivot and 100 pixels
			// per unit.
			Rect rec = new Rect(0f, 0f, aux_www.texture.width, aux_www.texture.height);
			Sprite resSprite = Sprite.Create(aux_www.texture, rec, new Vector2(0.5f, 0.5f), 100f);
			_spriteCallback(resSprite);
		}
        yield break;
	}

	public void TransformBlaireauInto(int playerID, List<Tuple<int, e_CardType>> blaireauTransformationList)
	{
		// Same validate, append and broadcast path as the card commands.
		TransformBlaireau transformBlaireau = new TransformBlaireau(playerID, blaireauTransformationList);
		string error = transformBlaireau.Check(GameEngine.Get, this.commandList);
		if (error.Length == 0)
		{
			this.commandList.Add(transformBlaireau);
			if (this.usePlayReal)
			{
				(this.backend as PlayRealNetworkBackend).StateBoradcast(0, this.commandList);
			}
		}
		else
		{
			Debug.LogWarning("Error : " + error);
		}
	}

	private void OnDestroy()
	{
		CommandHandlers.UnregisterCommandHandlers(this);
		// Aborts any robot search still running (argument true) before the event subscriptions are
		// removed.
		SmartRobot.Abort(true);
		// Remote-only events are removed under the same condition under which Start added them.
		if (this.usePlayReal)
		{
			(this.backend as PlayRealNetworkBackend).OnEmote -= OnEmote;
			(this.backend as PlayRealNetworkBackend).OnTarget -= OnTarget;
			(this.backend as PlayRealNetworkBackend).OnPlayerPresenceUpdated -= OnPlayerPresenceUpdated;
			(this.backend as PlayRealNetworkBackend).OnStatusReport -= OnStatusReport;
			(this.backend as PlayRealNetworkBackend).OnDisconnect -= OnDisconnect;
			(this.backend as PlayRealNetworkBackend).OnReconnect -= OnReconnect;
			(this.backend as PlayRealNetworkBackend).OnReconnectError -= OnReconnectError;
		}
		this.backend.OnActionRequired -= OnActionRequired;
		this.backend.OnResetState -= OnResetState;
		this.backend.OnPlayerReplaced -= OnPlayerReplaced;
		this.backend.OnGameOver -= OnGameOver;
	}

	private void OnApplicationQuit()
	{
		if (this.usePlayReal)
		{
			// Saves first so that the game can be resumed, then leaves the remote game.
			this.SaveCurrentGame();
			(this.backend as PlayRealNetworkBackend).LeaveGame();
		}
	}

	private void OnApplicationPause(bool pause)
	{
		if (this.usePlayReal)
		{
			// Both pausing and resuming mark the link as DESYNC and show the overlay; the next
			// backend event restores SYNC.
			this.connectionStatus = e_ConnectionStatus.DESYNC;
			Singleton<NoConnexionOverlayManager>.Get.Display();
			if (pause)
			{
				// On pause, the game is saved, any timed auto-move is cancelled and the backend is
				// paused. On resume, the backend is unpaused and asked for updates.
				this.SaveCurrentGame();
				this.StopSkynet();
				(this.backend as PlayRealNetworkBackend).PauseGame();
			}
			else
			{
				(this.backend as PlayRealNetworkBackend).UnpauseGame();
				(this.backend as PlayRealNetworkBackend).WhatsNewPussycatAsync();
			}
		}
	}

	public void SyncAchievements()
	{
		// Remote play only: sends the names of every achievement value that DataManager reports as
		// already unlocked.
		if (!this.usePlayReal)
		{
			return;
		}
		(this.backend as PlayRealNetworkBackend).APIAddAwards((from award in Enum.GetValues(typeof(e_AchievementType)).Cast<e_AchievementType>()
		where this.dataManager.IsAchievementAlreadyUnlocked(award)
		select award.ToString()).ToArray<string>());
	}

	private void StartMatchAnalytics()
	{
		// Builds the local id from the device identifier and a local timestamp to hundredths of a
		// second.
		this.LocalGameID = SystemInfo.deviceUniqueIdentifier + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmssff");
		UnityEngine.Debug.Log(this.LocalGameID);
		// Logs a match start. Remote play uses the backend game id, and local play uses
		// LocalGameID; counts and mode labels depend on the tutorial and remote flags.
		Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.MATCH_START, Singleton<Amplitude_SDK>.Get.CreateMatchStart("game_start", (!Singleton<GameParams>.Get.UsePlayReal) ? this.LocalGameID : (this.backend as PlayRealNetworkBackend).GetCurrentGameId(), "Game", (!Singleton<GameParams>.Get.UseTutorial) ? ((!Singleton<GameParams>.Get.UsePlayReal) ? 1 : Singleton<GameParams>.Get.NbPlayersTotal) : 1, (!Singleton<GameParams>.Get.UseTutorial) ? ((!Singleton<GameParams>.Get.UsePlayReal) ? (Singleton<GameParams>.Get.NbPlayersTotal - 1) : 0) : 1, 1, (!Singleton<GameParams>.Get.UseTutorial) ? ((!Singleton<GameParams>.Get.UsePlayReal) ? "solo" : Singleton<GameParams>.Get.JoinGameFrom.ToString()) : "tutoriel", Singleton<GameParams>.Get.UsePlayReal, (!Singleton<GameParams>.Get.UseTutorial) ? ((!Singleton<GameParams>.Get.UsePlayReal) ? "solo" : "online") : "tutoriel").GetDico());
	}
}
