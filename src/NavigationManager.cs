/*
 * Keeps one scene object alive at a time. Each switch destroys the running instance, clones the
 * prefab for the requested GameScene and pushes that value on a stack. The top of that stack
 * decides what the Escape key does. A single instance persists across scene loads and is reached
 * through the static instance property.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NativeAlert;

public enum GameScene {
    MAINMENU,
    GAMEPLAY,
    Store
}


public class NavigationManager : MonoBehaviour {
    public bool ShowDebugLogs = false;

    /// <summary>
    /// Holds boxed GameScene values. An entry is pushed on every switch and entries are removed
    /// only by Clear, so Peek gives the most recent scene.
    /// </summary>
    public Stack navigationStack;

    private Dictionary<string, Stack> navigationStacks = new Dictionary< string, Stack>();

    public GameScene launchScene = GameScene.MAINMENU;

    public GameObject mainMenu;
    public GameObject gamePlay;
    public GameObject store;



    private GameObject runningScene;

    private static NavigationManager _instance;
    public static NavigationManager instance {
        get {
            if (_instance == null) {

                _instance = GameObject.FindObjectOfType<NavigationManager>();


                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    /// <summary>
    /// The first NavigationManager to wake becomes the instance; any later copy destroys its whole
    /// GameObject.
    /// </summary>
    void Awake () {
        Debug.Log("Awake Called");
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad (this);
        } else {
            if (this != _instance) {
                Destroy (this.gameObject);
            }
        }
    }


    void Update () {

        OnBackKeyPressed ();
    }


    /// <summary>
    /// The stack is created here, before the launch scene is pushed onto it.
    /// </summary>
    void Start () {
        runningScene = null;
        navigationStack = new Stack ();
        SetGameScene (launchScene);
    }

    void OnEnable () {
    }

    void OnDisable () {
    }

    //---------------------------------------------------------------

    //set game scene from the function
    private void SetGameScene (GameScene scene) {

        if (runningScene != null) {

            // Destroy takes effect at the end of the frame, so the old and new scene objects exist
            // together for the rest of it.
            Destroy (runningScene);
        }

        switch (scene) {
        case GameScene.MAINMENU:
            runningScene = GetGameSceneInstance (mainMenu);
            break;
        case GameScene.GAMEPLAY:
            runningScene = GetGameSceneInstance (gamePlay);
            break;
        case GameScene.Store:
            runningScene = GetGameSceneInstance (store);
            break;
        }
			
        navigationStack.Push (scene);
        runningScene.SetActive(true);
    }

    private GameObject GetGameSceneInstance (GameObject prefab) {

        // The clone is renamed to the prefab's name, dropping the "(Clone)" suffix that
        // Instantiate adds.
        GameObject newGameObject = Instantiate (prefab);
        newGameObject.name = prefab.name;
        return newGameObject;

    }

    //to replace scene	
    public void ReplaceScene (GameScene scene) {
        SetGameScene (scene);
    }

    /// <summary>
    /// Clearing first leaves the new scene as the only entry on the stack.
    /// </summary>
    public void ReplaceSceneWithClear(GameScene scene) {
        navigationStack.Clear();
        SetGameScene(scene);
    }
    //---------------------------------------------

    void OnBackKeyPressed () {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            switch (((GameScene)navigationStack.Peek ())) {
            

                case GameScene.MAINMENU:
                    Application.Quit ();
                    break;

                case GameScene.GAMEPLAY:
     
					// Both handlers are removed again in either callback, so they are attached
					// only while this alert is open.
					NativeAlertListener.onFinish += onBackToMainMenuAlertCallback;
					NativeAlertListener.onCancel += onBackToMainMenuAlertCancelCallback;
                    AndroidNativeAlert.ShowAlert("Back to Main Menu", "Are you sure you want to start over? All changes will be lost.", "Yes", "No");
                    break;

				case GameScene.Store:
					navigationStack.Clear ();
					ReplaceScene (GameScene.MAINMENU);
					break;
            }
        }
    }

	void onBackToMainMenuAlertCallback(string clickedButton) {
		// Any button text other than "Yes" only detaches the handlers and leaves the scene as it
		// is.
		if (clickedButton.Equals("Yes")) {
			navigationStack.Clear ();
			ReplaceScene (GameScene.MAINMENU);
			NativeAlertListener.onFinish -= onBackToMainMenuAlertCallback;
			NativeAlertListener.onCancel -= onBackToMainMenuAlertCancelCallback;
		} else {
			NativeAlertListener.onFinish -= onBackToMainMenuAlertCallback;
			NativeAlertListener.onCancel -= onBackToMainMenuAlertCancelCallback;
		}
	}

	void onBackToMainMenuAlertCancelCallback() {
		NativeAlertListener.onFinish -= onBackToMainMenuAlertCallback;
		NativeAlertListener.onCancel -= onBackToMainMenuAlertCancelCallback;
	}
}
