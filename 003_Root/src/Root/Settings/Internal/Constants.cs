/*
 * Collects string constants for the editor: French dialog titles and prompts for enabling or
 * disabling modules, asset paths for logos, a default resource path, and GUI style names. The logo
 * paths are built by concatenating onto one root folder. The class holds no state, and every
 * member is a compile-time const, so values are read as Constants.kName without creating an
 * instance or attaching the component.
 */
using UnityEngine;

namespace Root.Settings.Internal
{
public class Constants : MonoBehaviour
{
	#region constants
	
	public const string kModuleEnable_Title = "Activer un module";
	public const string kModuleDisable_Title = "Désactiver un module";
	
	public const string kDialogBox_Confirm = "Oui";
	public const string kDialogBox_Cancel = "Non";
	
	public const string kDownloadDependencyConfirm = "Le module ou l'option que vous voulez activer possède une dépendance (un ou plusieurs fichiers sources à télécharger depuis le Nexus). Voulez vous procéder au téléchargement et à l'installation de ce module ?";
	public const string kRemoveDependencyConfirm = "Le module ou l'option que vous voulez désactiver possède une ou plusieurs dépendances de packages. Voulez vous désinstaller ces packages ?";
	
	public const string kVBCodebasePath = "Assets/melvedor";
	/// <summary>
	/// Each path from here down is built by const concatenation, so changing kVBCodebasePath moves
	/// all of them at compile time. For example, kLogoPath_Mobile becomes kVBCodebasePath followed
	/// by "/Root/EditorResources/Logos/Mobile.png".
	/// </summary>
	public const string kPluginAssetsPath = kVBCodebasePath + "/Root";
	public const string kEditorAssetsPath = kPluginAssetsPath + "/EditorResources";
	public const string kLogoPath = kEditorAssetsPath + "/Logos/UnityRoot.png";
	public const string kLogoPath_StandAlone = kEditorAssetsPath + "/Logos/Standalone.png";
	public const string kLogoPath_Mobile = kEditorAssetsPath + "/Logos/Mobile.png";
	public const string kLogoPath_Console = kEditorAssetsPath + "/Logos/Console.png";
	public const string kLogoPath_StandAlone_Off = kEditorAssetsPath + "/Logos/Standalone_Off.png";
	public const string kLogoPath_Mobile_Off = kEditorAssetsPath + "/Logos/Mobile_Off.png";
	public const string kLogoPath_Console_Off = kEditorAssetsPath + "/Logos/Console_Off.png";
	public const string kLogoPath_ModuleSaving = kEditorAssetsPath + "/Logos/Saving.png";

	/// <summary>
	/// Unlike the paths above, this one has no Assets prefix and no file extension.
	/// kDefaultContactImagePath therefore resolves to "Default/ContactImage".
	/// </summary>
	public const string kDefaultResourcesPath = "Default";
	public const string kDefaultContactImagePath = kDefaultResourcesPath + "/ContactImage";
	
	public const string kSubTitleStyle = "sub-title";
	public const string kButtonLeftStyle = "ButtonLeft";
	public const string kButtonMidStyle = "ButtonMid";
	public const string kButtonRightStyle = "ButtonRight";
	#endregion
}
}
