/*
 * Four public methods, one per item, share one purchase path through the shared
 * NotificationCenter. With at least 400 coins it posts, in order, the flurryEvent with the item's
 * name, BuyThrowStuff, the item's animation and, for eggs and tomatoes only, StartDefendAnimation.
 * With fewer coins it posts TurnOnOffInput with false and triggers Down on the store panel's
 * Animator.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

/// <summary>
/// Botones del panel de tirar cosas al personaje; cada uno cuesta 400 monedas (THROW_STUFF).
/// </summary>
public class ScriptThrowStuff : MonoBehaviour {

	public Image storePanel;

	public void throwEggs(){
		throwStuff ("throwEggs", "StartEggsAnimation", true);
	}

	public void throwTomatoes(){
		throwStuff ("throwTomatoes", "StartTomatoAnimation", true);
	}

	public void throwFlowers(){
		throwStuff ("throwFlowers", "StartFlowersAnimation", false);
	}

	public void throwBirds(){
		throwStuff ("throwBirds", "StartBirdsAnimation", false);
	}

	//como changeBackground: sin monedas suficientes se abre la tienda
	private void throwStuff(string eventName, string animation, bool defend){
		// This method only reads the coins balance and deducts nothing itself; a balance of
		// exactly 400 passes.
		if (((VirtualCurrency)StoreInfo.GetItemByItemId ("coins")).GetBalance () >= 400) {
			NotificationCenter.DefaultCenter().PostNotification(new Notification(this,"flurryEvent",eventName));
			NotificationCenter.DefaultCenter().PostNotification(this, "BuyThrowStuff");
			NotificationCenter.DefaultCenter().PostNotification(this, animation);
			if (defend) {
				NotificationCenter.DefaultCenter().PostNotification(this, "StartDefendAnimation");
			}
		} else {
			NotificationCenter.DefaultCenter ().PostNotification (new Notification (this, "TurnOnOffInput", false));
			storePanel.gameObject.GetComponent<Animator> ().SetTrigger ("Down");
		}
	}
}
