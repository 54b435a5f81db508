/*
 * Runs the save system through one pass at startup: it logs stored values, writes them, deletes
 * some entries, logs again, then deletes a named file.
 */
using UnityEngine;

public class Saving_Test : MonoBehaviour
{
	Root.Settings.Saving saveSystem;
	
	// Use this for initialization
	void Start () 
	{
		// Assigned first, since every helper below reads this field.
		saveSystem = RootBinding.Save;

		Load ();
		Save ();
		Delete ();
		// Logs after the deletes, to compare with the first load, which ran before this run saved
		// anything.
		Load ();
		DeleteEverything ();
	}
	
	void Load () 
	{
		Debug.Log(saveSystem.LoadParam<int>("Test_Int", 0));
		Debug.Log(saveSystem.LoadParam<float>("Test_Float", 0));
		Debug.Log(saveSystem.LoadParam<float>("Test_Float", 0, "another_save_file"));
		Debug.Log(saveSystem.LoadParam<string>("Test_String"));
		Debug.Log(saveSystem.LoadParam<bool>("Test_Bool"));
	}

	void Save () 
	{
		saveSystem.SaveParam ("Test_Int", 1);
		saveSystem.SaveParam ("Test_Float", 1.666f);
		saveSystem.SaveParam ("Test_Float", 1.666f, "another_save_file");
		saveSystem.SaveParam ("Test_String", "caca");
		saveSystem.SaveParam ("Test_Bool", true);
	}

	void Delete () 
	{
		saveSystem.DeleteEntry ("Test_Int");
		saveSystem.DeleteEntry ("Test_Float", "another_save_file");
	}
	
	void DeleteEverything () 
	{
		saveSystem.DeleteFile ("another_save_file");
	}
}
