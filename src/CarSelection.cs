using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {

	public Text Coins;

	// Sent by the shop as it closes: coins change there, so the saved count is shown again.
	public void CloseShop()
	{
		Coins.text = PlayerPrefs.GetInt("coins").ToString();
	}
}
