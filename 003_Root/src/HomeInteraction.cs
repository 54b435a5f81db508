/*
 * Runs the home screen: hover highlights on the book, box and card props, the parchment menu with
 * its help, success and leaderboard overlays, and the login and registration panels. Start takes
 * the network backend from the network manager and subscribes handlers here to its connection,
 * authentication, account-creation and rank events; OnDestroy removes those same subscriptions.
 * The Anticlick object acts as a shared modal flag: overlays raise it while open, and ShowPanel,
 * ShowExitPanel and Show_CanvasLogin_Panel do nothing while it is active. CurrentPanel tracks the
 * visible parchment CanvasGroup so ShowPanel can fade it out before fading in the next. Menu
 * choices are written into the GameParams singleton.
 */
using RentaBex.CrossPromo.Plugin.View;
using Assets.Project.Scripts.Network;
using DG.Tweening;
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;

public class HomeInteraction : MonoBehaviour
{
    public HomeManager manager;
    public GameObject Anticlick;
    public OnlineLeaderboardController OnlineLeaderboardController;
    public ConnetButton ConnectButton;

    /// <summary>
    /// Set in Start from the network manager's backend; every connection test, event subscription
    /// and the unsubscription in OnDestroy goes through it.
    /// </summary>
    private PlayRealNetworkBackend backend;
    /// <summary>
    /// Holds the backend's player only when both connection layers are authenticated in
    /// Show_CanvasLogin_Panel; set to null when only the API side is authenticated.
    /// </summary>
    private com.zenmerix.Player PlayerProfile;

    [Space(20)]
    public SpriteRenderer PanelBlack;

    [Space(20)]
    public SpriteRenderer BookHover;
    public SpriteRenderer BoxHover;
    public SpriteRenderer BoxHoverOpen;
    public SpriteRenderer BoxHoverClose;
    public SpriteRenderer CardHover;
    public Animator BookHoverAnimator;

    /// <summary>
    /// Starts as ParchmentCanvas in Awake and is reassigned by ShowPanel only once the incoming
    /// panel has finished fading in.
    /// </summary>
    private CanvasGroup CurrentPanel;

    [Space(20)]
    public TriggerAction BookHoverTrigger;
    public TriggerAction BoxHoverTrigger;
    public TriggerAction CardHoverTrigger;

    [Space(20)]
    public GameObject Parchment;
    public GameObject ParchmentPlaceHolder;
    public SpriteRenderer ParchmentShadow;
    public CanvasGroup ParchmentCanvas;
    public GameObject ParchmentOnlinePanel;

    [Space(20)]
    private bool RegisterWaitingOnAPIConnect;
    public GameObject CanvasLogin;
    public TMPro.TMP_InputField LoginUsername;
    public TMPro.TMP_InputField LoginPassword;
    public GameObject CanvasRegister;
    public GameObject CanvasRegisterComplete;
    public GameObject CanvasLogged;
    public TMPro.TextMeshProUGUI TextErrorOnLoggin;
    public TMPro.TextMeshProUGUI TextErrorOnRegister;
    public TMPro.TextMeshProUGUI PlayerName;
    // registration fields
    public TMPro.TMP_InputField RegisterName;
    public TMPro.TMP_InputField RegisterEmail;
    public TMPro.TMP_InputField RegisterPassword;
    public TMPro.TMP_InputField RegisterPasswordConfirm;
    public Toggle CheckBoxRegister;

    [Space(20)]
    public CanvasGroup CanvasHelp;
    public GameObject ParchmentHelp;

    [Space(20)]
    public CanvasGroup CanvasSuccess;

    [Space(20)]
    public CanvasGroup CanvasLeaderboard;
    public GameObject BookLeaderboard;

    [Space(20)]
    public CanvasGroup CanvasButton;

    [Space(20)]
    public CanvasGroup ButtonStart;
    public SpriteRenderer LogoSprite;

    [Space(20)]
    public GameObject ExitButton;

    [Space(20)]
    public GameObject AvailablePlayers;
    public TMPro.TextMeshProUGUI TextAvailablePlayers;
    public TMPro.TextMeshProUGUI TextOnlinePlayers;
    public Image SpritePinAvailable;
    public Image SpritePinOnline;
    public Sprite[] SpritePin;

    [Space(20)]
    public CrossPromoView CrossPromoView;

    public void Awake()
    {
        // The screen starts fully black, and Start fades it to transparent over 2 seconds.
        PanelBlack.color = Color.black;

        // Zero-duration fades put the three prop highlights at their resting 0.6 alpha at once;
        // the hover methods move them between 0.6 and 1.
        BookHover.DOFade(0.6f, 0f);
        BoxHover.DOFade(0.6f, 0f);
        CardHover.DOFade(0.6f, 0f);
        
        CurrentPanel = ParchmentCanvas;

        // Each time the home screen wakes, the game type is reset to Classic.
        Singleton<GameParams>.Get.GameType = e_GameType.Classic;

        ExitButton.GetComponent<ButtonHandler>().Hide = true;
    }

    public void Start()
    {
        PanelBlack.DOFade(0f, 2f);

        PlayRealNetworkManager networkManager = Singleton<PlayRealNetworkManager>.Get;
        backend = networkManager.GetNetworkBackend() as PlayRealNetworkBackend;

        // The two authentication error events share one handler; OnDestroy removes exactly this
        // set of subscriptions.
        backend.OnAPIConnect += ConnectedDoYouWantToShowRegisterPanel;
        backend.OnAPIConnectError += OnAPIConnectErrorMessage;
        backend.OnAuthenticationError += OnAuthenticationErrorMessage;
        backend.OnAPIAuthenticateError += OnAuthenticationErrorMessage;
        backend.OnMyLeaderboardReceived += OnMyLeaderboardReceived;
        backend.OnAPIAccountCreateOk += OnRegisterCompleteMessage;
        backend.OnAPIAccountCreateKo += OnRegisterErrorMessage;

        // already launch? dont show onboarding!
        if (!Singleton<DataManager>.Get.LoadGameInfo(e_GameInformations.ALREADY_LAUCNCH))
        {
            // First launch: show the start button and store the flag, so every later launch skips
            // it and opens the parchment directly.
            ButtonStart.gameObject.SetActive(true);
            Singleton<DataManager>.Get.SaveGameInfo(e_GameInformations.ALREADY_LAUCNCH, true);
        }
        else
        {
            ButtonStart.gameObject.SetActive(false);
            ShowParchment();
        }

        // already connected? → display current rank
        if (backend.IsAPIConnected() && backend.IsAPIAuthenticated())
        {
            // A rank is requested only when the API is both connected and authenticated; the
            // answer comes back through OnMyLeaderboardReceived.
            backend.APIGetMyLeaderboard();
        }

        // Send amplitude event
        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("screen_display", "not_applicable", "menu", "not_applicable", 0, "not_applicable", string.Empty, 0f, "not_applicable").GetDico());
    }

    /// <summary>
    /// Sets the animator's Open and Close bools as a pair, so only one is true at a time; the
    /// leaderboard show and close methods also call this.
    /// </summary>
    public void ShowBookHover(bool _enable)
    {
        if (_enable)
        {
            BookHover.DOFade(1f, 0.5f);
            BookHoverAnimator.SetBool("Open", true);
            BookHoverAnimator.SetBool("Close", false);
        }
        else
        {
            BookHover.DOFade(0.6f, 0.5f);
            BookHoverAnimator.SetBool("Open", false);
            BookHoverAnimator.SetBool("Close", true);
        }
    }

    /// <summary>
    /// Box and card highlights only fade between 0.6 and 1; unlike the book they drive no animator.
    /// </summary>
    public void ShowBoxHover(bool _enable)
    {
        if (_enable)
            BoxHover.DOFade(1f, 0.5f);
        else
            BoxHover.DOFade(0.6f, 0.5f);
    }

    public void ShowCardHover(bool _enable)
    {
        if (_enable)
            CardHover.DOFade(1f, 0.5f);
        else
            CardHover.DOFade(0.6f, 0.5f);
    }

    public void ShowParchment()
    {
        SoundManager.Get.PlaySound(e_Sound.OpenParchement);

        // The placeholder is swapped for the animated parchment; shadow, canvas and logo fade in
        // after a 1 s delay while the start button fades out over 0.75 s and is deactivated only
        // once fully transparent.
        ParchmentPlaceHolder.SetActive(false);
        Parchment.SetActive(true);
        Parchment.GetComponent<Animator>().enabled = true;

        ParchmentShadow.DOFade(0.75f, 0.75f).SetDelay(1f);
        ParchmentCanvas.DOFade(1f, 0.75f).SetDelay(1f);
        LogoSprite.DOFade(1f, 0.75f).SetDelay(1f);
        ButtonStart.DOFade(0f, 0.75f).OnComplete(() =>
        {
            ButtonStart.gameObject.SetActive(false);
        });
    }

    public void ShowHelp()
    {
        SoundManager.Get.PlaySound(e_Sound.OpenRules);

        // Menu buttons fade and stop taking input, Anticlick is raised, and the help canvas fades
        // in after a 0.5 s delay so the parchment can appear first.
        CanvasButton.DOFade(0f, 0.25f);
        CanvasButton.interactable = false;
        Anticlick.SetActive(true);
        ParchmentHelp.SetActive(true);
        CanvasHelp.gameObject.SetActive(true);
        CanvasHelp.DOFade(1f, 0.25f).SetDelay(0.5f);
    }

    public void CloseHelp()
    {
        SoundManager.Get.PlaySound(e_Sound.Click);

        // Anticlick is lowered at once, but the menu buttons regain input only in the fade-out
        // callback, so they stay inert during the 0.25 s fade.
        Anticlick.SetActive(false);
        CanvasHelp.DOFade(0f, 0.25f).OnComplete(() =>
        {
            CanvasHelp.gameObject.SetActive(false);        
            CanvasButton.interactable = true;
            ParchmentHelp.SetActive(false);
            CanvasButton.DOFade(1f, 0.25f);

            Anticlick.SetActive(false);
        });
    }

    public void ShowSuccess()
    {
        SoundManager.Get.PlaySound(e_Sound.OpenBox);

        CanvasButton.DOFade(0f, 0.25f);
        Anticlick.SetActive(true);
        CanvasSuccess.gameObject.SetActive(true);
        CanvasSuccess.DOFade(1f, 0.25f);

        // The box shows its open sprite and its trigger is disabled so hover events cannot alter
        // it while the overlay is up; CloseSuccess restores both in its fade-out callback.
        BoxHoverClose.gameObject.SetActive(false);
        BoxHoverOpen.gameObject.SetActive(true);

        BoxHoverTrigger.isEnable = false;
    }

    public void CloseSuccess()
    {
        SoundManager.Get.PlaySound(e_Sound.Click);

        Anticlick.SetActive(false);
        CanvasSuccess.DOFade(0f, 0.25f).OnComplete(() =>
        {
            CanvasSuccess.gameObject.SetActive(false);

            BoxHoverTrigger.isEnable = true;
            BoxHoverClose.gameObject.SetActive(true);
            BoxHoverOpen.gameObject.SetActive(false);
            CanvasButton.DOFade(1f, 0.25f);
            Anticlick.SetActive(false);
        });
    }

    public void ShowLeaderBoard()
    {
        SoundManager.Get.PlaySound(e_Sound.OpenBook);

        CanvasButton.DOFade(0f, 0.25f);
        Anticlick.SetActive(true);
        BookLeaderboard.SetActive(true);
        CanvasLeaderboard.gameObject.SetActive(true);
        CanvasLeaderboard.DOFade(1f, 0.25f).SetDelay(0.5f);

        // The book is forced open and its trigger disabled so a hover exit cannot close it while
        // the leaderboard is showing.
        ShowBookHover(true);

        BookHoverTrigger.isEnable = false;
    }

    public void CloseLeaderBoard()
    {
        SoundManager.Get.PlaySound(e_Sound.Click);

        Anticlick.SetActive(false);
        // The book object goes away immediately, while the hover reset and trigger re-enable wait
        // for the canvas fade-out to complete.
        BookLeaderboard.SetActive(false);
        CanvasLeaderboard.DOFade(0f, 0.25f).OnComplete(() =>
        {
            CanvasLeaderboard.gameObject.SetActive(false);

            ShowBookHover(false);

            BookHoverTrigger.isEnable = true;
            CanvasButton.DOFade(1f, 0.25f);
            Anticlick.SetActive(false);
        });
    }

    /// <summary>
    /// Cross-fades from CurrentPanel to PanelToShow, which must carry a CanvasGroup. CurrentPanel
    /// changes only when the incoming fade-in completes, about 0.5 s after the call, so until then
    /// it still refers to the outgoing panel.
    /// </summary>
    public void ShowPanel(GameObject PanelToShow)
    {
        // dont show, animations are all over the place
        if (Anticlick.activeSelf)
            return;

        CurrentPanel.DOFade(0f, 0.25f).OnComplete(() =>
        {
            CurrentPanel.gameObject.SetActive(false);            
            PanelToShow.gameObject.SetActive(true);
            PanelToShow.GetComponent<CanvasGroup>().DOFade(1f, 0.25f).OnComplete(() =>
            {
                CurrentPanel = PanelToShow.GetComponent<CanvasGroup>();
            });
        });
    }

    public void ShowExitPanel()
    {
        // Ignored while an overlay holds Anticlick; Yes hides the popup and quits, No only hides
        // it.
        if (!Anticlick.activeSelf)
            Singleton<PopupManager>.Get.DisplayPopup(
                ScriptLocalization.Get("CAT_SHARED/EXIT"),
                ScriptLocalization.Get("CAT_SHARED/QUIT_APPLICATION_INFOS"),
                () => { Singleton<PopupManager>.Get.HidePopup(); Application.Quit(); },
                () => { Singleton<PopupManager>.Get.HidePopup(); },
                ScriptLocalization.Get("CAT_SHARED/YES"),
                ScriptLocalization.Get("CAT_SHARED/NO"));
    }

    /// <summary>
    /// Three cases by connection state: both the API and the second connection authenticated opens
    /// the online panel, but only if the parchment is active; API alone asks ConnectButton to
    /// authenticate the second layer; otherwise the login panel opens.
    /// </summary>
    public void PlayOnline()
    {        
        if ((backend.IsAPIConnected() && backend.IsAPIAuthenticated()) &&
            (backend.IsConnected() && backend.IsAuthenticated()))
        {
            Debug.Log("Home: we are already authenticated to everything!");

            if (Parchment.activeSelf)
                ShowPanel(ParchmentOnlinePanel);
        }
        else if (backend.IsAPIConnected() && backend.IsAPIAuthenticated())
        {
            Debug.Log("Home: we are already authenticated to API!");
            ConnectButton.Authenticate();
        }
        else
        {
            Debug.Log("Home: we are NOT authenticated!");
            Show_CanvasLogin_Panel();
        }
    }

    [UnityEngine.SerializeField]
    public void LoadScene(SceneData scene)
    {
        // The music switches with a 1 s fade inside the callback handed to the scene loader.
        Singleton<LoadingScreenManager>.Get.LoadSceneAsync(scene.scene, () =>
        {
            SoundManager.Get.ChangeMusicWithFade(scene.song, 1f);
        });
    }

    /// <summary>
    /// These setters forward UI values unchanged into GameParams.
    /// </summary>
    public void SetUsePlayReal(bool _enable)
    {
        Singleton<GameParams>.Get.SetUsePlayReal(_enable);
    }

    public void SetUseTuto(bool _enable)
    {
        Singleton<GameParams>.Get.SetUseTuto(_enable);
    }

    public void SetNbPlayersTotal(int _amount)
    {
        Singleton<GameParams>.Get.SetNbPlayersTotal(_amount);
    }

    public void SetUseExtension(bool _enable)
    {
        Singleton<GameParams>.Get.SetUseExtension(_enable);
    }

    public void SetUseHardIA(bool _enable)
    {
        Singleton<GameParams>.Get.SetUseHardIA(_enable);
    }

    public void SetJoinGameFrom(int from)
    {
        // UI events pass an int, so the value must match a member of e_JoinGameFrom.
        Singleton<GameParams>.Get.JoinGameFrom = (e_JoinGameFrom)from;
    }

#region FIRST CONNEXION

    /// <summary>
    /// Returns when an overlay already holds Anticlick; otherwise raises it and picks a panel by
    /// the same tests as PlayOnline: full authentication shows the logged panel with the player
    /// name, API-only shows it with "???", and no authentication shows the login form.
    /// </summary>
    public void Show_CanvasLogin_Panel()
    {
        if (Anticlick.activeSelf)
            return;

        Anticlick.SetActive(true);
        SoundManager.Get.PlaySound(e_Sound.Click);

        if ((backend.IsAPIConnected() && backend.IsAPIAuthenticated()) &&
            (backend.IsConnected() && backend.IsAuthenticated()))
        {
            Debug.Log("Show_CanvasLogin_Panel: we are already authenticated!");
            PlayerProfile = backend.GetPlayer();
            PlayerName.text = PlayerProfile.name;
            CanvasLogged.SetActive(true);
            CanvasLogged.GetComponent<CanvasGroup>().DOFade(1f, 0.25f);
            // Send amplitude event
            Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("screen_display", "menu", "login", "not_applicable", 0, "click_player_icon", string.Empty, 0f, "not_applicable").GetDico());
        }
        else if (backend.IsAPIConnected() && backend.IsAPIAuthenticated())
        {
            Debug.Log("Show_CanvasLogin_Panel: we are PARTIALLY authenticated!");
            PlayerProfile = null;
            PlayerName.text = "???";
            CanvasLogged.SetActive(true);
            CanvasLogged.GetComponent<CanvasGroup>().DOFade(1f, 0.25f);
        }
        else
        {
            Debug.Log("Show_CanvasLogin_Panel: we are NOT authenticated!");
            var username = Singleton<DataManager>.Get.LoadAccountUsername();
            // When no username is stored the field is cleared rather than left with old text, and
            // the password always starts blank.
            LoginUsername.text = username ?? string.Empty;
            LoginPassword.text = string.Empty;
            CanvasLogin.SetActive(true);
            CanvasLogin.GetComponent<CanvasGroup>().DOFade(1f, 0.25f);
        }
    }

    public void Hide_CanvasLogin_Panel()
    {
        // Anticlick is lowered only after the fade-out, whereas Hide_CanvasLogged_Panel lowers it
        // immediately.
        CanvasLogin.GetComponent<CanvasGroup>().DOFade(0f, 0.25f).OnComplete(() =>
        {
            CanvasLogin.SetActive(false);
            Anticlick.SetActive(false);
        });
    }

    public void Hide_CanvasLogged_Panel()
    {
        Anticlick.SetActive(false);
        CanvasLogged.GetComponent<CanvasGroup>().DOFade(0f, 0.25f).OnComplete(() =>
        {
            CanvasLogged.SetActive(false);
        });
    }

    /// <summary>
    /// Checks run in order and the first failure shows its message and stops: confirmation
    /// mismatch, fewer than 6 characters, no uppercase character, no digit. For example "abcdef1"
    /// passes length and digit but fails for lacking an uppercase letter, while "Abcde1" passes all
    /// four.
    /// </summary>
    public void DoRegister()
    {
        Debug.Log("Will now try to register account " + RegisterName.text);

        if (!RegisterPassword.text.Equals(RegisterPasswordConfirm.text))
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_PASSWORD_NOT_MATCH"));
            return;
        }

        if (RegisterPassword.text.Length < 6)
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_PASSWORD_SHORT"));
            return;
        }

        var pw = RegisterPassword.text;
        // letters counts only uppercase characters via char.IsUpper, so "abc123" leaves it at 0
        // and fails.
        int letters = 0, numbers = 0;
        for (int i = 0; i < pw.Length; i++)
        {
            if (char.IsUpper(pw[i]))
                letters++;

            if (char.IsDigit(pw[i]))
                numbers++;
        }
        if (letters == 0)
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_PASSWORD_SECURITY"));
            return;
        }

        if (numbers == 0)
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_PASSWORD_SECURITY"));
            return;
        }

        // The waiting screen is hidden again by OnRegisterCompleteMessage or
        // OnRegisterErrorMessage when the backend answers.
        Singleton<LoadingScreenManager>.Get.DisplayWaitingScreen();
        manager.APIResigter(RegisterName.text, RegisterEmail.text, RegisterPassword.text, CheckBoxRegister.isOn);
    }

    /// <summary>
    /// Success only hides the waiting screen and logs the analytics event with the checkbox state;
    /// no panel is opened here.
    /// </summary>
    public void OnRegisterCompleteMessage()
    {
        Singleton<LoadingScreenManager>.Get.HideWaitingScreen();

        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.CREATE_NORDADEXNET_ACCOUNT, Singleton<Amplitude_SDK>.Get.CreateAsmodeeAccount("create_account", CheckBoxRegister.isOn).GetDico());
    }

    /// <summary>
    /// Maps the backend's error text to a localized message by case-sensitive substring tests in
    /// order, the first match winning. A text containing "Email" and "exists" hits the email case
    /// before the login-exists test; anything unmatched falls back to the unable-to-connect
    /// message.
    /// </summary>
    public void OnRegisterErrorMessage(string error)    
	{
        Singleton<LoadingScreenManager>.Get.HideWaitingScreen();

        Debug.Log(error);
        if (error.Contains("Invalid") && error.Contains("email"))
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_BAD_EMAIL"));
        }
        else if (error.Contains("Login") && error.Contains("must") && error.Contains("set"))
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_LOGIN_EMPTY"));
        }
        else if (error.Contains("Password") && error.Contains("must") && error.Contains("set"))
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_PASSWORD_EMPTY"));
        }
        else if (error.Contains("Login") && error.Contains("4") && error.Contains("characters"))
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_LOGIN_SHORT"));
        }
        else if (error.Contains("Email") && error.Contains("exists"))
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_EMAIL_EXISTS"));
        }
        else if (error.Contains("Login") && error.Contains("exists"))
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_USER_EXISTS"));
        }
        else
        {
            ShowErrorOnRegister(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_UNABLE_TO_CONNECT"));
        }
    }

    /// <summary>
    /// While a message is already shown, new ones are dropped, so the first stays until hidden. The
    /// text grows to 1.2 scale over 1 s, then shrinks back over 1 s while the fade starts after a 1
    /// s delay and lasts 0.25 s.
    /// </summary>
    public void ShowErrorOnRegister(string error)
    {
        if (TextErrorOnRegister.gameObject.activeSelf)
            return;

        TextErrorOnRegister.gameObject.SetActive(true);
        TextErrorOnRegister.text = error;

        TextErrorOnRegister.transform.DOScale((Vector3.one * 1.2f), 1f).OnComplete(() =>
        {
            TextErrorOnRegister.transform.DOScale(Vector3.one, 1f);
            HideErrorOnRegister();
        });
    }

    public void HideErrorOnRegister()
    {
        ((Graphic)TextErrorOnRegister).DOFade(0f, 0.25f).SetDelay(1f).OnComplete(() =>
        {
            TextErrorOnRegister.gameObject.SetActive(false);
            // DOFade leaves the alpha at 0, so it is reset to 0.75 for the next message to be
            // visible when reactivated.
            TextErrorOnRegister.alpha = 0.75f;
        });
    }

    public void ConnectAndShowRegisterPanel()
    {
        // When not connected, the flag is set and a connection started; the panel then opens from
        // ConnectedDoYouWantToShowRegisterPanel. The analytics event is sent only on the
        // already-connected path.
        if (!manager.IsAPIConnected())
        {
            RegisterWaitingOnAPIConnect = true;
            manager.APIConnect();
        }
        else
        {
            Show_CanvasRegister_Panel();

            // Send amplitude event
            Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("show_register", "login", "login_register", "not_applicable", 0, "click_register_button", "not_applicable", 0f, "not_applicable").GetDico());
        }
    }

    /// <summary>
    /// Runs on every OnAPIConnect; the flag is cleared before showing so a later connect event does
    /// not reopen the panel.
    /// </summary>
    public void ConnectedDoYouWantToShowRegisterPanel()
    {
        if (RegisterWaitingOnAPIConnect)
        {            
            RegisterWaitingOnAPIConnect = false;
            Show_CanvasRegister_Panel();
        }
    }

    public void Show_CanvasRegister_Panel()
    {
        // Raises Anticlick; the register hide methods leave it alone, and it is lowered by the
        // login and logged hides, which HideAllPanels also calls.
        Anticlick.SetActive(true);
        CanvasRegister.SetActive(true);
        CanvasRegister.GetComponent<CanvasGroup>().DOFade(1f, 0.25f);
    }

    public void Hide_CanvasRegister_Panel()
    {
        CanvasRegister.GetComponent<CanvasGroup>().DOFade(0f, 0.25f).OnComplete(() =>
        {
            CanvasRegister.SetActive(false);
        });
    }
    
    public void Show_CanvasRegisterComplete_Panel()
    {
        Anticlick.SetActive(true);
        CanvasRegisterComplete.SetActive(true);
        CanvasRegisterComplete.GetComponent<CanvasGroup>().DOFade(1f, 0.25f);
    }

    public void Hide_CanvasRegisterComplete_Panel()
    {
        CanvasRegisterComplete.GetComponent<CanvasGroup>().DOFade(0f, 0.25f).OnComplete(() =>
        {
            CanvasRegisterComplete.SetActive(false);
        });
    }

    /// <summary>
    /// Fades out all four connection panels; through the login and logged hides this also lowers
    /// Anticlick.
    /// </summary>
    public void HideAllPanels()
    {
        Hide_CanvasLogged_Panel();
        Hide_CanvasLogin_Panel();

        Hide_CanvasRegisterComplete_Panel();
        Hide_CanvasRegister_Panel();
    }

    public void ShowWebForgotPassword()
    {
        // Opens the password reset page in the external browser.
        Application.OpenURL("https://account.boardgames.example/reset");
    }

    /// <summary>
    /// A failed API connection shows the unable-to-connect message; both authentication error
    /// events map to the bad-login message instead.
    /// </summary>
    public void OnAPIConnectErrorMessage()
    {
        Singleton<LoadingScreenManager>.Get.HideWaitingScreen();
        ShowErrorOnLogin(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_UNABLE_TO_CONNECT"));
    }

    public void OnAuthenticationErrorMessage()
    {
        Singleton<LoadingScreenManager>.Get.HideWaitingScreen();
        ShowErrorOnLogin(ScriptLocalization.Get("CAT_HOME_CONNEXION/ERROR_BAD_LOGIN"));
    }

    /// <summary>
    /// Unlike the register error, there is no guard here: a new message replaces the text and
    /// starts another scale and fade sequence, with 0.5 s scale steps and a fade starting after a 1
    /// s delay.
    /// </summary>
    public void ShowErrorOnLogin(string error)
    {
        TextErrorOnLoggin.gameObject.SetActive(true);
        TextErrorOnLoggin.text = error;

        TextErrorOnLoggin.transform.DOScale((Vector3.one * 1.2f), 0.5f).OnComplete(() =>
        {
            TextErrorOnLoggin.transform.DOScale(Vector3.one, 0.5f);
            HideErrorOnLogin();
        });
    }

    public void HideErrorOnLogin()
    {
        ((Graphic)TextErrorOnLoggin).DOFade(0f, 0.25f).SetDelay(1f).OnComplete(() =>
        {
            TextErrorOnLoggin.gameObject.SetActive(false);
            TextErrorOnLoggin.alpha = 0.75f;
        });
    }

#endregion

    public void SetMusicVolume(float _level)
    {
        SoundManager.Get.SetMusicVolume(_level);
    }

    public void SetFXVolume(float _level)
    {
        SoundManager.Get.SetFXVolume(_level);
    }

    public void UpdateOnlinePlayers(int _NbPlayersAvailable, int _NbPlayersOnline)
    {
        AvailablePlayers.SetActive(true);
        // Negative counts display as "0". When more players are available than online, the online
        // text shows the available count, so (5, 3) shows "5 " in both fields.
        TextAvailablePlayers.text = _NbPlayersAvailable < 0 ? "0" : _NbPlayersAvailable + " ";
        if (_NbPlayersAvailable > _NbPlayersOnline)
        {
            TextOnlinePlayers.text = _NbPlayersAvailable + " ";
        }
        else
        {
            TextOnlinePlayers.text = _NbPlayersOnline < 0 ? "0" : " " + _NbPlayersOnline;
        }

        // Index 0 is used for a zero count and index 1 otherwise, so SpritePin needs at least two
        // entries.
        SpritePinAvailable.sprite = _NbPlayersAvailable == 0 ? SpritePin[0] : SpritePin[1];
        SpritePinOnline.sprite = _NbPlayersOnline == 0 ? SpritePin[0] : SpritePin[1];
    }

    #region Leaderboard
    private void OnMyLeaderboardReceived(ScoreContext leaderboard, int rank)
    {
        // Only the rank is forwarded; the score context is not used.
        OnlineLeaderboardController.RefreshMyRank(rank);
    }
    #endregion

    public void OnDestroy()
    {
        // Mirrors the subscriptions made in Start so the backend held by the network manager no
        // longer calls into this destroyed component.
        backend.OnAPIConnect -= ConnectedDoYouWantToShowRegisterPanel;
        backend.OnAPIConnectError -= OnAPIConnectErrorMessage;
        backend.OnAuthenticationError -= OnAuthenticationErrorMessage;
        backend.OnAPIAuthenticateError -= OnAuthenticationErrorMessage;
        backend.OnMyLeaderboardReceived -= OnMyLeaderboardReceived;
        backend.OnAPIAccountCreateOk -= OnRegisterCompleteMessage;
        backend.OnAPIAccountCreateKo -= OnRegisterErrorMessage;
    }

    #region Cross promo
    public void ShowCrossPromo()
    {
        // Opens the more-games popup and logs two analytics events, one for the opening and one
        // for the screen display.
        CrossPromoView.ShowMoreGamesPopup();

        // Send amplitude event
        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.CROSSPROMO_OPENED, Singleton<Amplitude_SDK>.Get.CreateCrossPromoOpened("crosspromo_open").GetDico());
        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("crosspromo_open", "home", "crosspromo", "not_applicable", 0, "click_register_button", "not_applicable", 0f, "not_applicable").GetDico());
    }
    #endregion

    public void CloseApplication()
    {
        Application.Quit();
    }

    public void OpenAsmodeeAccount()
    {
        // Opens the account profile page in the external browser.
        Application.OpenURL("https://account.boardgames.example/profile");
    }
}
