/*
 * Defines the project-wide settings asset, a ScriptableObject whose shared Instance comes from its
 * ExtendedScriptableObject base. It carries product information, platform target flags, the
 * GameSettings block and the shared-module selection. The static Game and SharedModules properties
 * read through Instance, so callers reach the asset without holding a reference to it. String
 * constants name preference keys and scripting define symbols, and the symbols are composed by
 * concatenation. Reset and OnEnable defer entirely to the base class.
 */
using UnityEngine;
using System.Collections.Generic;

using Root.Utility;
using Root.Settings.Internal;
using Root.UnityRootProductUtility;

using UObject = UnityEngine.Object;
using Application = UnityEngine.Application;

namespace Root.Settings
{
[System.Serializable]
public class RootSettings : ExtendedScriptableObject<RootSettings>, IUnityRootProduct
{
    #region Product informations

    private const string k_ProductName = "Unity Roots";
    private const string k_ProductVersion = "0.1";

    [SerializeField]
		private UnityRootProduct m_Product;

    #endregion

    #region Preference keys

    // for Build: last Build identifier is stored here
    private const string kPrefsKeyBuildIdentifier = "rb-build-identifier";
    /// <summary>
    /// Internal rather than private, so other code in the same assembly can read and write the same
    /// preference key.
    /// </summary>
    internal const string kPrefsKeyPropertyModified = "rb-property-modified";

    #endregion

    #region Macros

    private const string k_Macro_Target_StandAlone = "TARGET_STANDALONE";
    private const string k_Macro_Target_Mobile = "TARGET_MOBILE";
    private const string k_Macro_Target_Console = "TARGET_CONSOLE";

    // Shared Modules
    private const string k_Macro_SharedModule_Saving = "MOD_SHARED_SAVING";
    /// <summary>
    /// Sub-option defines extend their module's define by concatenation. For example, this one is
    /// "MOD_SHARED_SAVING_PLAYER_PREFS", and the Best HTTP loader define below is
    /// "MOD_SHARED_DATA_LOADER_BEST_HTTP".
    /// </summary>
    private const string k_Macro_SharedModule_Saving_PlayerPrefs = k_Macro_SharedModule_Saving + "_PLAYER_PREFS";
    private const string k_Macro_SharedModule_Saving_EasySave = k_Macro_SharedModule_Saving + "_EASY_SAVE";
    private const string k_Macro_SharedModule_Tweening = "MOD_SHARED_TWEENING";
    private const string k_Macro_SharedModule_DataLoader = "MOD_SHARED_DATA_LOADER";
    private const string k_Macro_SharedModule_DataLoader_Json = k_Macro_SharedModule_DataLoader + "_JSON";
    private const string k_Macro_SharedModule_DataLoader_BestHttp = k_Macro_SharedModule_DataLoader + "_BEST_HTTP";

    #endregion

    #region Resources

    internal Texture2D m_module_image_saving;

    #endregion

    #region Platforms flags
    /// <summary>
    /// The three target flags are independent booleans, so any combination of them, including none,
    /// can be serialized.
    /// </summary>
    [Tooltip("If enabled, Options and Modules for StandAlone projects will appear.")]
    [SerializeField]
		internal bool m_targetsStandAlone;

	[Tooltip("If enabled, Options and Modules for Mobile projects will appear.")]
    [SerializeField]
        internal bool m_targetsMobile;
	
	[Tooltip("If enabled, Options and Modules for Console projects will appear.")]
    [SerializeField]
        internal bool m_targetsConsole;

    #endregion

    #region Customization
    /// <summary>
    /// Game settings.
    /// </summary>		
    [SerializeField]
    private GameSettings m_gameSettings = new GameSettings();

    /// <summary>
    /// List of shared modules in use.
    /// </summary>
    [Tooltip("Select the modules that you would like to use. Modules shared between platforms.")]
    [SerializeField]
    private Modules.Shared m_sharedModules = new Modules.Shared();
    #endregion

    #region Public Interface
    public UnityRootProduct RootProduct { get { return m_Product; } }

    /// <summary>
    /// These static accessors dereference Instance on every call. They return fields of whatever
    /// object the base class's Instance holds at that moment.
    /// </summary>
    public static GameSettings Game { get { return Instance.m_gameSettings; } }

    /// <summary>
    /// Gets a list of modules embedded.
    /// </summary>
    public static Modules.Shared SharedModules { get { return Instance.m_sharedModules; } }

    #endregion

    #region Virtual Implementations
    /// <summary>
    /// Both overrides call only the base implementation, so the asset's reset and enable handling
    /// lives entirely in ExtendedScriptableObject.
    /// </summary>
    protected override void Reset()
		{
			base.Reset ();
		}
    protected override void OnEnable() {
       base.OnEnable();
    }
    #endregion
}
}
