/*
 * Shows the profile's coin and key counts in the market. It reads them at start and again on any
 * frame where iUpdateMarket is 1, clearing the flag so each request redraws once.
 */
using UnityEngine;

public class NGUI_Market : MonoBehaviour
{
	public UILabel CoinLabel;
	public UILabel KeyLabel;
	
	void Start()
	{
		CoinLabel.text = ProFile.str_PlayerData.iCoins.ToString();
		
		KeyLabel.text = ProFile.str_PlayerData.iKeyRedemption.ToString();
	}
	
	void Update()
	{
		if( GameParameter.instace.iUpdateMarket == 1 )
		{
			GameParameter.instace.iUpdateMarket = 0;
			
			CoinLabel.text = ProFile.str_PlayerData.iCoins.ToString();
			
			KeyLabel.text = ProFile.str_PlayerData.iKeyRedemption.ToString();
		}
	}
}
