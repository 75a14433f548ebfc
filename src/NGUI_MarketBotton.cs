/*
 * Each market button performs one purchase picked in the inspector. Coin purchases change the
 * stored profile and game values in place. Store packs add coins only when InAppStore.BuyProduct
 * returns true. Every click then raises the market and top-bar refresh flags, even when nothing
 * was bought.
 */
using UnityEngine;

/// <summary>
/// Market button that buys one life or a score boost with coins, or a coin pack from the app store.
/// </summary>
public class NGUI_MarketBotton : MonoBehaviour
{
	public int iItemsCost;
	
	public UILabel CostLabel;
	public UISlider BoostSlider;
	
	
	public enumBuyChange en_BuyChange;
	public enum enumBuyChange
	{
		BUY_ONE_LIFE_POINT,
		BOOST_SCORES_BONUS,
		BUY_5000_COINS,
		BUY_10000_COINS
	}
	
	void Start()
	{
		if( CostLabel != null )
		{
			CostLabel.text = iItemsCost.ToString();
		}
		
		if( BoostSlider != null )
		{
			switch( en_BuyChange )
			{
				case enumBuyChange.BOOST_SCORES_BONUS:
				// The slider shows the boost level in sixths: iDifficult 0 gives 1/6, 2 gives 3/6,
				// and the cap of 5 fills it to 1.0.
				BoostSlider.value = ( 1.0f / 6.0f ) + (( 1.0f / 6.0f ) * ProFile.str_PlayerData.iDifficult );
				break;
			}
		}
	}
	
	void OnClick()
	{
		switch( en_BuyChange )
		{
		case enumBuyChange.BUY_ONE_LIFE_POINT:
			// Coins must be strictly more than the price, and life must be 1 to 3; with 100 coins
			// and a price of 100, nothing is bought.
			if( ProFile.str_PlayerData.iCoins > iItemsCost && GameParameter.instace.iLifePoint < 4 && GameParameter.instace.iLifePoint > 0 )
			{
				ProFile.str_PlayerData.iCoins = ProFile.str_PlayerData.iCoins - iItemsCost;
				GameParameter.instace.iLifePoint++;
				ProFile.str_PlayerData.iCurentLife = GameParameter.instace.iLifePoint;
			}
		break;
		
		case enumBuyChange.BOOST_SCORES_BONUS:
			// The boost stops at level 5 and also needs more coins than the price.
			if( ProFile.str_PlayerData.iCoins > iItemsCost && ProFile.str_PlayerData.iDifficult < 5 )
			{
				ProFile.str_PlayerData.iCoins = ProFile.str_PlayerData.iCoins - iItemsCost;
				ProFile.str_PlayerData.iDifficult++;
				if( BoostSlider != null )
				{
					BoostSlider.value = ( 1.0f / 6.0f ) + (( 1.0f / 6.0f ) * ProFile.str_PlayerData.iDifficult );
				}
			}
		break;
		
		// Coin packs are bought through the app store; the coins come only when it says paid.
		case enumBuyChange.BUY_5000_COINS:
			if( InAppStore.BuyProduct( "coins_5000" ) )
			{
				ProFile.str_PlayerData.iCoins = ProFile.str_PlayerData.iCoins + 5000;
			}
		break;
		
		case enumBuyChange.BUY_10000_COINS:
			if( InAppStore.BuyProduct( "coins_10000" ) )
			{
				ProFile.str_PlayerData.iCoins = ProFile.str_PlayerData.iCoins + 10000;
			}
		break;
		}
		// Both flags are raised on every click, so the market labels and the top bar redraw on
		// their next frames.
		GameParameter.instace.iUpdateMarket = 1;
		GameParameter.instace.iUpdateHut = 1;
	}
}
