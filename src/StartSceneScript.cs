/*
 * Button handlers: load a scene by name, or quit the application.
 */
using UnityEngine;

public class StartSceneScript : MonoBehaviour {
	public void NextLevelButton(string levelName){
		Application.LoadLevel(levelName);
	}
	
	public void ExitApp(){
		Application.Quit();
	}
}
