/*
 * Holds the serializable game description that is edited in the Unity inspector. It contains a
 * GameIdentity with the game's name and version, a debug flag read from the running build, and
 * nested per-platform containers for store identifiers. The identity fields have no public
 * setters, so their values enter only through Unity serialization. Other settings code reads them
 * through the internal Identity and IsDebugMode properties.
 */
using UnityEngine;
using Root.Settings.Internal;

namespace Root.Settings
{
/// <summary>
/// Defines informations about game.
/// </summary>
[System.Serializable]
public class GameSettings
{
    #region Header
    [Header("Informations globales")]
    [SerializeField]
    private GameIdentity m_GameIdentity = new GameIdentity();
    #endregion

    #region Custom inspector field data container
    /// <summary>
    /// Marked serializable so Unity draws its private fields as a nested foldout under
    /// m_GameIdentity. Both values change only through the inspector or serialized data, since the
    /// class exposes getters alone.
    /// </summary>
    [System.Serializable]
    public class GameIdentity
    {
        #region Header
        [Header("Identité du jeu")]
        #endregion

        #region GameName
        [Tooltip("Name of the Game")]
        [NotifyPSSettingsOnValueChange]
        [SerializeField]
        private string m_gameName;

        public string GameName { get { return m_gameName; } }
        #endregion

        #region GameVersion

        [NotifyPSSettingsOnValueChange]
        [SerializeField]
        [Tooltip("Version of the Game")]
        private string m_gameVersion;

        public string GameVersion { get { return m_gameVersion; } }
        #endregion
    }
    #endregion

    #region DebugMode
    /// <summary>
    /// Nothing is stored here. Each read returns Unity's Debug.isDebugBuild, which is true in the
    /// editor and in development builds and false in release players, so the value is never
    /// serialized with the asset.
    /// </summary>
    internal bool IsDebugMode { get { return Debug.isDebugBuild; } }

    #endregion

    #region Identity
    /// <summary>
    /// Returns the same serialized instance on each call rather than a copy. GameIdentity exposes
    /// only getters, so callers can read the name and version but cannot change them through this
    /// reference.
    /// </summary>
    internal GameIdentity Identity { get { return m_GameIdentity; } }
    #endregion

    #region Custom inspector field container for each platform
    [System.Serializable]
    public class GameSettings_Console
    {
        [Tooltip("The string that identifies your game on PS4 store.")]
        [SerializeField]
        private string m_bundleIdentifier_PS4;

        [Tooltip("The string that identifies your game on XBoxOne store.")]
        [SerializeField]
        private string m_bundleIdentifier_XboxOne;

        public string BundleIdentifier { get { return string.Empty; } private set { } }
    }

    [System.Serializable]
    public class GameSettings_Mobile
    {
        [Tooltip("The string that identifies your game in Google Play Store.")]
        [SerializeField]
        private string m_bundleIdentifier_Android;

        [Tooltip("The string that identifies your game in Apple App Store.")]
        [SerializeField]
        private string m_bundleIdentifier_Ios;

        /// <summary>
        /// Both the getter and the private setter go to the Android field. The iOS field is
        /// serialized for the inspector but is not touched by this property.
        /// </summary>
        public string BundleIdentifier { get { return m_bundleIdentifier_Android; } private set { m_bundleIdentifier_Android = value; } }
    }

    [System.Serializable]
    public class GameSettings_StandAlone
    {
        [SerializeField]
		[Tooltip("The string that identifies your game on windows platforms.")]
        private string m_bundleIdentifier_Windows;

        [Tooltip("The string that identifies your game on osx platforms.")]
        [SerializeField]
        private string m_bundleIdentifier_Osx;

        public string BundleIdentifier { get { return string.Empty; } private set { } }
    }
    #endregion
}
}
