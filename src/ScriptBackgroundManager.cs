/*
 * Lets the player browse background sprites in a store panel and buy the one shown. The chosen
 * index is saved in PlayerPrefs under "background". currentShowedBackground is the index being
 * browsed: it starts at the saved one and moves with next and previous within the array bounds. A
 * purchase applies it to the SpriteRenderer and saves it. productOptions is shown only while the
 * browsed index differs from the saved one.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class ScriptBackgroundManager : MonoBehaviour {

	public Sprite[] backgrounds;
	public Image storePanel;
	public Image product;
	public Text indicatorText;
	public Image productOptions;

	private int currentShowedBackground;

	void Start () {
		//para setear la nueva imagen
		if (PlayerPrefs.HasKey ("background")) {
			// The saved index must lie within backgrounds.
			GetComponent<SpriteRenderer>().sprite = backgrounds[PlayerPrefs.GetInt ("background")];
			currentShowedBackground = PlayerPrefs.GetInt("background");
		} else {
			PlayerPrefs.SetInt("background",0);
			PlayerPrefs.Save();
			currentShowedBackground = 0;
		}

		//para mostrar el producto actual sin poder comprarlo (actualmente)
		product.sprite = backgrounds [currentShowedBackground];

		GetComponent<SpriteRenderer> ().sprite = backgrounds [currentShowedBackground];
		setIndicatorText ();
		setProductOptions ();

	}

	void Update () {
	
	}

	//esto sucede si el jugador compra el background
	public void changeBackground(){
		// Needs a store balance of at least 1500 "coins". Here the balance is only read; the
		// purchase is announced by posting BuyChangeBackground.
		if (((VirtualCurrency)StoreInfo.GetItemByItemId ("coins")).GetBalance () >= 1500) {
			NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent","changeBackground"));
			GetComponent<SpriteRenderer>().sprite = backgrounds[currentShowedBackground];
			NotificationCenter.DefaultCenter().PostNotification(this, "BuyChangeBackground");
			
			PlayerPrefs.SetInt ("background", currentShowedBackground);
			PlayerPrefs.Save ();
			setProductOptions ();
			GameObject.FindGameObjectWithTag ("Gallery").GetComponent<Animator> ().SetTrigger ("Up");
			NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInput", true));
		} else {
			// With too few coins, posts input off and slides the store panel down instead of
			// applying the background.
			NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInput", false));
			storePanel.gameObject.GetComponent<Animator> ().SetTrigger ("Down");
		}
	}

	//metodo llamado al pulsar el boton next en el panel de la tienda
	public void nextBackground(){
		if (currentShowedBackground < backgrounds.Length - 1) {
			currentShowedBackground ++;
			product.sprite = backgrounds[currentShowedBackground];
			setIndicatorText ();
			setProductOptions ();
		}

	}

	//metodo llamado al pulsar el boton previous en el panel de la tienda
	public void previousBackground(){
		if (currentShowedBackground > 0) {
			currentShowedBackground --;
			product.sprite = backgrounds[currentShowedBackground];
			setIndicatorText ();
			setProductOptions ();
		}
	}

	private void setProductOptions(){
		if (currentShowedBackground != PlayerPrefs.GetInt ("background")) {
			productOptions.gameObject.SetActive(true);
				} else {
					productOptions.gameObject.SetActive(false);
				}
	}

	private void setIndicatorText(){
		// Shows a 1-based position: index 2 of 5 backgrounds displays "3/5".
		indicatorText.text = (currentShowedBackground + 1).ToString() + "/" + backgrounds.Length.ToString ();
	}

}
