using TMPro;
using Tests.Support;
using UnityEngine;

namespace Tests.Saves
{
    /// <summary>The objects a scene holds for the local profile: the network manager the analytics header reads,
    /// Amplitude_SDK, the achievement popup with the references it reads, DataManager and GameParams.</summary>
    public static class ProfileScene
    {
        public static DataManager Open(string folder = null)
        {
            if (folder == null)
            {
                UnityHost.NewScene();
            }
            else
            {
                // Another launch over the same saves.
                EngineLoop.Reset();
                System.Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
            }
            Amplitude.Instance.Events.Clear();
            // The backend the analytics header reads is started by the screen that holds it (HomeManager.Awake).
            ((PlayRealNetworkBackend)UnityHost.Create<PlayRealNetworkManager>().GetNetworkBackend()).Init();
            UnityHost.Create<Amplitude_SDK>();
            AchievementPopupManager popup = UnityHost.Create<AchievementPopupManager>();
            popup.CanvasGroup = popup.gameObject.AddComponent<CanvasGroup>();
            popup.PopupPanel = (RectTransform)popup.transform;
            popup.TextTitle = new GameObject("Title").AddComponent<TextMeshProUGUI>();
            popup.TextInfos = new GameObject("Infos").AddComponent<TextMeshProUGUI>();
            UnityHost.Create<GameParams>();
            DataManager data = UnityHost.Create<DataManager>();
            UnityHost.Frames(1);
            return data;
        }
    }
}
