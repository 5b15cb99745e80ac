// The host's part, as the engine would do it: the two scenes built from the game's scripts, and a
// player's input. Art and sound are blank placeholders: named sprites and silent clips.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by creating objects in order, and that order matters: each GameObject joins
/// Engine.objects, and each MonoBehaviour gets Awake at once and then runs in add order every
/// frame. Find returns the first object with a given name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Registers the scenes and starts a new launch in the one named.
	/// </summary>
	public static void Launch (string scene)
	{
		// Registration must come before Engine.Launch, which builds the first scene from this
		// table; registering again only replaces the entry.
		Engine.RegisterScene ("SceneLaunch", buildLaunch);
		Engine.RegisterScene ("SceneGame", buildGame);
		Engine.Launch (scene);
	}

	/// <summary>
	/// The mouse is pressed for a frame on the object; a UI button is also selected.
	/// </summary>
	public static void Tap (string name)
	{
		// Find gives null for an unknown name, and o.transform then throws.
		GameObject o = Engine.Find (name);
		// The object goes as the selected UI object only when it carries a Button; Head, for
		// example, has just a BoxCollider2D and goes as null.
		Input.Feed (true, o.transform.position, o.GetComponent<Button> () != null ? o : null);
		// Engine.Frame clears Input near its end, so the press lasts exactly this one frame.
		Engine.Frame ();
	}

	/// <summary>
	/// A touch moves over the object for a frame, then ends.
	/// </summary>
	public static void Stroke (string name)
	{
		Vector3 position = Engine.Find (name).transform.position;
		// The first frame reports a Moved touch at the object's position and the second an Ended
		// one; the mouse stays up in both.
		Input.Feed (false, position, null, new Touch { phase = TouchPhase.Moved, position = position });
		Engine.Frame ();
		Input.Feed (false, position, null, new Touch { phase = TouchPhase.Ended, position = position });
		Engine.Frame ();
	}

	/// <summary>
	/// Calls the public method on every enabled, active behaviour that has it, then runs a frame so
	/// that a LoadLevel or Destroy it asks for takes effect.
	/// </summary>
	public static void Click (string method)
	{
		Engine.Click (method);
		Engine.Frame ();
	}

	/// <summary>
	/// ScriptGameLaunch is added before LoadingScreen, so its Awake, Start and Update run first.
	/// </summary>
	static void buildLaunch ()
	{
		add<Camera> ("Main Camera");
		add<ScriptGameLaunch> ("GameLaunch");
		add<LoadingScreen> ("LoadingScreen");
	}

	/// <summary>
	/// Each field a script reads is set right after its AddComponent, so it is still null during
	/// that script's Awake but set before Start, which runs on the first frame. GameManager's three
	/// scripts wake before any other script of this scene exists.
	/// </summary>
	static void buildGame ()
	{
		add<Camera> ("Main Camera");
		GameObject manager = new GameObject ("GameManager");
		manager.AddComponent<PlayerLog> ();
		manager.AddComponent<InputController> ();
		manager.AddComponent<main> ();

		// The buttons sit at (320, 100); btn-stop starts hidden, so only the record button shows
		// at first.
		Image recButton = add<Image> ("btn-escucha", 320, 100);
		recButton.gameObject.AddComponent<Button> ();
		Image stopButton = add<Image> ("btn-stop", 320, 100, false);
		Image alertRec = add<Image> ("alertRec");
		Text alertRecText = add<Text> ("alertRecText");
		Image panelStore = animated (add<Image> ("panelStore"));

		GameObject banner = new GameObject ("AdMobBanner");
		InAppPurchaseManager store = add<InAppPurchaseManager> ("Store");
		// Dialogs start inactive at the origin, so no per-frame call reaches them until a script
		// shows them.
		store.customDialog = add<Image> ("customDialogVungle", 0, 0, false);
		store.freeCoinsPanel = animated (add<Image> ("freeCoinsPanel"));
		store.freeCoinsText = add<Text> ("freeCoinsText");
		store.currentCoins = add<Text> ("currentCoins");
		store.storeCoinsText = add<Text> ("storeCoinsText");
		store.storePackBigSmall = add<Text> ("storePackBigSmall");
		store.storePackSmall = add<Text> ("storePackSmall");
		store.storePackMedium = add<Text> ("storePackMedium");
		store.storePackBig = add<Text> ("storePackBig");
		store.galleryCoinsText = add<Text> ("galleryCoinsText");
		store.GUI = new GameObject ("GUI");
		store.AdMobBanner = banner;
		store.btnVungle = add<Button> ("btn-vungle");
		store.btnVungle.gameObject.AddComponent<CanvasRenderer> ();
		store.panelStore = panelStore;
		// The keys are set after AddComponent, so AdMobManager's Awake sees them unset; they are
		// in place by its Start.
		AdMobManager admob = banner.AddComponent<AdMobManager> ();
		admob.AndroidKey = "ADMOB_ANDROID_KEY";
		admob.iOSKey = "ADMOB_IOS_KEY";

		GameObject character = new GameObject ("Character");
		character.AddComponent<Animator> ();
		character.AddComponent<AudioSource> ();
		// The clips are set after AddComponent, so they are null during the controller's Awake;
		// each list holds two clips.
		ScriptCharacterController controller = character.AddComponent<ScriptCharacterController> ();
		controller.bodyClip = clip ("body");
		controller.headClip = clip ("head");
		controller.rightHandClip = clip ("rightHand");
		controller.leftHandClips = new List<AudioClip> { clip ("leftHand1"), clip ("leftHand2") };
		controller.loveClips = new List<AudioClip> { clip ("love1"), clip ("love2") };
		controller.tiredClips = new List<AudioClip> { clip ("tired1"), clip ("tired2") };
		// Four hit boxes placed around x 320: Body is 200 by 300 at (320, 500), Head is at (320,
		// 730), and the hands are 150 to either side at y 500.
		add<BoxCollider2D> ("Body", 320, 500).size = new Vector2 (200, 300);
		add<BoxCollider2D> ("Head", 320, 730).size = new Vector2 (150, 150);
		add<BoxCollider2D> ("LeftHand", 170, 500).size = new Vector2 (80, 80);
		add<BoxCollider2D> ("RightHand", 470, 500).size = new Vector2 (80, 80);

		// The audio and video managers get the same rec, stop and alert widgets, so either one
		// shows or hides them for both.
		ScriptAudioManager audio = add<ScriptAudioManager> ("AudioManager");
		audio.gameObject.AddComponent<AudioSource> ();
		audio.recButton = recButton;
		audio.stopButton = stopButton;
		audio.alertRec = alertRec;
		audio.alertRecText = alertRecText;
		ScriptVideoManager video = add<ScriptVideoManager> ("VideoManager");
		video.recButton = recButton;
		video.stopButton = stopButton;
		video.alertRec = alertRec;
		video.alertRecText = alertRecText;
		video.customDialogShare = add<Image> ("customDialogShare", 0, 0, false);
		video.customDialogShareWhats = add<Image> ("customDialogShareWhats", 0, 0, false);

		// The SpriteRenderer and ScriptBackgroundStore share the manager's object, so GetComponent
		// from it finds them.
		ScriptBackgroundManager background = add<ScriptBackgroundManager> ("Background");
		background.gameObject.AddComponent<SpriteRenderer> ();
		background.gameObject.AddComponent<ScriptBackgroundStore> ();
		background.backgrounds = new Sprite[] { new Sprite ("background1"), new Sprite ("background2"), new Sprite ("background3") };
		background.storePanel = panelStore;
		background.product = add<Image> ("product");
		background.indicatorText = add<Text> ("indicatorText");
		background.productOptions = add<Image> ("productOptions");
		// FindGameObjectWithTag returns only an active object, and this panel is created active.
		animated (add<Image> ("panelGallery")).gameObject.tag = "Gallery";

		thrown<ScriptEgg> ("Egg");
		thrown<ScriptTomato> ("Tomato");
		thrown<ScriptFlower> ("Flower");
		thrown<ScriptBird> ("Bird");
		add<ScriptOle> ("Ole").gameObject.AddComponent<AudioSource> ().clip = clip ("ole");
		add<ScriptBackgroundBird> ("BackgroundBird").gameObject.AddComponent<AudioSource> ().clip = clip ("backgroundBird");
		add<ScriptThrowStuff> ("ThrowPanel").storePanel = panelStore;

		// The CoinsManager is created, and its Awake runs, before the coinsText object; the text
		// is assigned before any Start.
		add<ScriptCoinsManager> ("CoinsManager").coinsText = add<Text> ("coinsText");
	}

	/// <summary>
	/// Awake still runs for an inactive object, because AddComponent calls it directly;
	/// SetActive(false) prints "hidden", since a new object starts active.
	/// </summary>
	static T add<T> (string name, float x = 0, float y = 0, bool active = true) where T : Component, new()
	{
		GameObject o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, 0);
		o.SetActive (active);
		return o.AddComponent<T> ();
	}

	/// <summary>
	/// Gives the panel an Animator, so that scripts can SetTrigger on it, as ScriptThrowStuff does
	/// with Down.
	/// </summary>
	static Image animated (Image image)
	{
		image.gameObject.AddComponent<Animator> ();
		return image;
	}

	/// <summary>
	/// A thrown item gets its behaviour plus an Animator, a sprite and a silent clip, each named
	/// after it; Egg, for example, gets the sprite Egg and the clip Egg.
	/// </summary>
	static void thrown<T> (string name) where T : MonoBehaviour, new()
	{
		GameObject o = add<T> (name).gameObject;
		o.AddComponent<Animator> ();
		o.AddComponent<SpriteRenderer> ().sprite = new Sprite (name);
		o.AddComponent<AudioSource> ().clip = clip (name);
	}

	/// <summary>
	/// Every clip is one second of silence: 44100 mono samples at 44100 Hz with no data, so its
	/// length is 1 and each sample reads 0.
	/// </summary>
	static AudioClip clip (string name)
	{
		return AudioClip.Create (name, 44100, 1, 44100, false, false);
	}
}
