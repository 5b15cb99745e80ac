using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the coin count saved under "Coins", or the Inspector value when no key exists.
/// </summary>
public class ScriptCoinsManager : MonoBehaviour {

	public int coins;
	public Text coinsText;

	void Start () {
		//chequear si el item ya existe en la storage
		if (PlayerPrefs.HasKey ("Coins")) {
			//si existe setear la monedas a la cantidad guardada en la storage
			coins = PlayerPrefs.GetInt("Coins");
		} 
		coinsText.text = coins.ToString();
	}

	void Update () {
	
	}
}
