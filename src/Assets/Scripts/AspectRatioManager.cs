/*
 * Persists across scene loads and, when scene 1 or scene 2 finishes loading, compares the main
 * camera's aspect with a fixed set of supported ratios and applies the matching inspector-set
 * scale, camera offset and orthographic size. Scene 1 resizes the menu root and the GUI camera.
 * Scene 2 resizes the game-over menu and the GUI camera, gives the pause-menu camera the same
 * size, then hides the game-over menu. Objects are found by exact name on each load. An aspect
 * that matches no listed ratio leaves the cameras and menu scale as the scene set them.
 */
using UnityEngine;

public class AspectRatioManager : MonoBehaviour {
	//16:9
	public Vector3 menuSixteenByNineScale;
	public Vector3 menuSixteenByNinePositionOffset;
	public float menuSixteenByNineOrthographicSize;
	//4:3
	public Vector3 menuFourByThreeScale;
	public Vector3 menuFourByThreePositionOffset;
	public float menuFourByThreeOrthographicSize;
	//3:2
	public Vector3 menuThreeByTwoScale;
	public Vector3 menuThreeByTwoPositionOffset;
	public float menuThreeByTwoOrthographicSize;
	//5:3
	public Vector3 menuFiveByThreeScale;
	public Vector3 menuFiveByThreePositionOffset;
	public float menuFiveByThreeOrthographicSize;
	//128:69
	public Vector3 menuOneTwentyEightBySixtyNineScale;
	public Vector3 menuOneTwentyEightBySixtyNinePositionOffset;
	public float menuOneTwentyEightBySixtyNineOrthographicSize;
	

	//16:9
	public float rocksSixteenByTenOrthographicSize;
	public Vector3 rocksSixteenByNineScale;
	public Vector3 rocksSixteenByNinePositionOffset;
	public float rocksSixteenByNineOrthographicSize;
	//4:3
	public Vector3 rocksFourByThreeScale;
	public Vector3 rocksFourByThreePositionOffset;
	public float rocksFourByThreeOrthographicSize;
	//3:2
	public Vector3 rocksThreeByTwoScale;
	public Vector3 rocksThreeByTwoPositionOffset;
	public float rocksThreeByTwoOrthographicSize;
	//5:3
	public Vector3 rocksFiveByThreeScale;
	public Vector3 rocksFiveByThreePositionOffset;
	public float rocksFiveByThreeOrthographicSize;
	//128:69
	public Vector3 rocksOneTwentyEightBySixtyNineScale;
	public Vector3 rocksOneTwentyEightBySixtyNinePositionOffset;
	public float rocksOneTwentyEightBySixtyNineOrthographicSize;

	/// <summary>
	/// Looked up by name again on every adjust call, because this component outlives each scene
	/// while the cameras and menus belong to the newly loaded scene.
	/// </summary>
	private Camera guiCamera;
	private Camera pauseCamera;
	private GameObject mainMenu;
	private GameObject gameOver;

	public void Start () {
		// Keeps this manager alive across scene changes so OnLevelWasLoaded fires for the later
		// scenes it adjusts.
		DontDestroyOnLoad(gameObject);
	}

	private void adjustMainMenu () {
		Debug.Log(Camera.mainCamera.aspect + string.Empty);
		Debug.Log("width: " + Screen.width + "height: " + Screen.height);
		guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
		mainMenu = GameObject.Find("Menus");

		// Mathf.Approximately allows only a tiny tolerance, so these literals must match the
		// reported aspect to about six digits; 1920x1080 gives 1.7777778 and takes this branch,
		// while an aspect of 1.78 matches no branch.
		if(Mathf.Approximately(Camera.mainCamera.aspect, 1.777778f)){
			Debug.Log("16:9");
			mainMenu.transform.localScale = menuSixteenByNineScale;
			// The offset is subtracted from the camera's current position rather than assigned, so
			// it must run once per fresh scene load; a second run would shift the camera again.
			guiCamera.transform.position -= menuSixteenByNinePositionOffset;
			guiCamera.orthographicSize = menuSixteenByNineOrthographicSize;
		}else if(Mathf.Approximately(Camera.mainCamera.aspect, 1.333333f)){
			mainMenu.transform.localScale = menuFourByThreeScale;
			guiCamera.transform.position -= menuFourByThreePositionOffset;
			guiCamera.orthographicSize = menuFourByThreeOrthographicSize;
		}else if(Mathf.Approximately(Camera.mainCamera.aspect, 1.5f)){
			mainMenu.transform.localScale = menuThreeByTwoScale;
			guiCamera.transform.position -= menuThreeByTwoPositionOffset;
			guiCamera.orthographicSize = menuThreeByTwoOrthographicSize;
		}else if(Mathf.Approximately(Camera.mainCamera.aspect, 1.666667f)){
			mainMenu.transform.localScale = menuFiveByThreeScale;
			guiCamera.transform.position -= menuFiveByThreePositionOffset;
			guiCamera.orthographicSize = menuFiveByThreeOrthographicSize;
		}else if(Mathf.Approximately(Camera.mainCamera.aspect, 1.855072f)){
			mainMenu.transform.localScale = menuOneTwentyEightBySixtyNineScale;
			guiCamera.transform.position -= menuOneTwentyEightBySixtyNinePositionOffset;
			guiCamera.orthographicSize = menuOneTwentyEightBySixtyNineOrthographicSize;
		}
	}

	private void adjustRocks () {
		gameOver = GameObject.Find("Game Over Menu");
		Debug.Log("width: " + Screen.width + "height: " + Screen.height);
		guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
		pauseCamera = GameObject.Find("Pause Menu Camera").GetComponent<Camera>();

		// Same ratio tests as adjustMainMenu, plus a 1.6 branch; in every matched branch the pause
		// camera gets the same orthographic size as the GUI camera.
		if(Mathf.Approximately(Camera.mainCamera.aspect, 1.777778f)){
			gameOver.transform.localScale = rocksSixteenByNineScale;
			guiCamera.transform.position -= rocksSixteenByNinePositionOffset;
			guiCamera.orthographicSize = rocksSixteenByNineOrthographicSize;
			pauseCamera.orthographicSize = rocksSixteenByNineOrthographicSize;
		}else if(Mathf.Approximately(Camera.mainCamera.aspect, 1.6f)){
			guiCamera.orthographicSize = rocksSixteenByTenOrthographicSize;
			pauseCamera.orthographicSize = rocksSixteenByTenOrthographicSize;
		}else if(Mathf.Approximately(Camera.mainCamera.aspect, 1.333333f)){
			gameOver.transform.localScale = rocksFourByThreeScale;
			guiCamera.transform.position -= rocksFourByThreePositionOffset;
			guiCamera.orthographicSize = rocksFourByThreeOrthographicSize;
			pauseCamera.orthographicSize = rocksFourByThreeOrthographicSize;
		}else if(Mathf.Approximately(Camera.mainCamera.aspect, 1.5f)){
			gameOver.transform.localScale = rocksThreeByTwoScale;
			guiCamera.transform.position -= rocksThreeByTwoPositionOffset;
			guiCamera.orthographicSize = rocksThreeByTwoOrthographicSize;
			pauseCamera.orthographicSize = rocksThreeByTwoOrthographicSize;
		}else if(Mathf.Approximately(Camera.mainCamera.aspect, 1.666667f)){
			gameOver.transform.localScale = rocksFiveByThreeScale;
			guiCamera.transform.position -= rocksFiveByThreePositionOffset;
			guiCamera.orthographicSize = rocksFiveByThreeOrthographicSize;
			pauseCamera.orthographicSize = rocksFiveByThreeOrthographicSize;
		}else if(Mathf.Approximately(Camera.mainCamera.aspect, 1.855072f)){
			gameOver.transform.localScale = rocksOneTwentyEightBySixtyNineScale;
			guiCamera.transform.position -= rocksOneTwentyEightBySixtyNinePositionOffset;
			guiCamera.orthographicSize = rocksOneTwentyEightBySixtyNineOrthographicSize;
			pauseCamera.orthographicSize = rocksOneTwentyEightBySixtyNineOrthographicSize;
		}
		// Runs whichever branch matched, so the game-over menu starts hidden even on unlisted
		// ratios; it is found before this call because GameObject.Find skips inactive objects.
		gameOver.SetActiveRecursively(false);
	}

	/// <summary>
	/// Level index 1 gets the menu adjustments and index 2 the rocks adjustments; any other index
	/// changes nothing.
	/// </summary>
	public void OnLevelWasLoaded(int level) {
		if(level == 1){
			adjustMainMenu();
		}else if(level == 2){
			adjustRocks();
		}
	}
}
