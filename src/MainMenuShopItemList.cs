/*
 * One shop entry row. SetUI shows the IAP button or the currency button depending on whether
 * iap_product_id is "none". It fills prices, amount, icons, banners and bonus from the item and
 * CommonShopManager, then wires both buttons to OnClickBuy. OnClickBuy plays a sound, logs an
 * analytics event, and hands the item to the parent MainMenuUIPopupShop.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuShopItemList : NexusMonoBehaviour
{
	public UIButton       buttonBuy;
	
	public UIButton       buttonBuyIcon;
	
	public UILabel        labelPrice1;	// IAP
	public UILabel        labelPrice2;	// currency
	public UILabel        labelItem;
	
	public UISprite       spriteItemIcon;	// Item Icon
	public UISprite       spriteCurrencyIcon;	// currency Icon
	
	// Banner
	public GameObject     banner1;
	public GameObject     banner2;
	
	// Bonus
	public GameObject     bonusObj;
	public UILabel        labelBonusValue;
	
	public GameObject [] effects;

    private CommonShopItemData shopData = null;	
	private CommonShopItemData minValue = null;

	private float priceDiamond = 0;
	private float minPriceDiamond = 0;

    public void SetUI(int item_idx, CommonShopItemData shop_data, CommonShopItemData min_value)
    {
        this.shopData = shop_data;
		this.minValue = min_value;

        CommonShopRewardData[] infos = NexusSingleton<CommonShopManager>.Instance.GetRewardsByItemId( shopData.index );

		// IAP Purchase or Currency Purchase?
		buttonBuy.gameObject.SetActive( shopData.iap_product_id != "none" );
		buttonBuyIcon.gameObject.SetActive( shopData.iap_product_id == "none" );

		// The IAP price label prefers the store's localized price string; when the IAP manager has
		// no product for the id, it falls back to the price from CommonShopManager's IAP table.
		if( buttonBuy.gameObject.activeSelf )
		{
			NexusIAPProduct product = NexusSingleton<NexusIAPManager>.Instance.GetProductById( shopData.iap_product_id );
			if( null != product )
			{
				this.labelPrice1.text = product.localizedPriceString;
			}
			else
			{
				CommonIAPItemData itemData = NexusSingleton<CommonShopManager>.Instance.GetIAPItemById(shopData.iap_product_id);
				this.labelPrice1.text = itemData.price.ToString();
			}
			
			CommonIAPItemData item = NexusSingleton<CommonShopManager>.Instance.GetIAPItemById(shopData.iap_product_id);
			// priceDiamond always comes from CommonShopManager's table, never from the store
			// product. For currency items it keeps its previous value.
			priceDiamond = item.price;
		}
			
		// Only the first price type, price value and reward value are shown, even when the item
		// lists several.
		labelPrice2.text = shopData.price_value [0].ToString().ToCommaValue();
		labelItem.text   = infos[0].reward_value.ToString().ToCommaValue();
		
		NexusSingleton<CommonAtlasManager>.Instance.SetIcon(shopData.icon, spriteItemIcon);
		NexusSingleton<CommonAtlasManager>.Instance.SetIcon(shopData.price_type[0], spriteCurrencyIcon);
		
		// 코인 + 다이아몬드 별 각종 지겅.
		switch (this.shopData.group)
		{
		// Coin and diamond are handled identically: banner1 marks best_seller, banner2 marks
		// best_price, and the bonus badge appears only when bonus_count is above zero. Other
		// groups leave banners and badge as they were.
		case "coin":
		{
			var format = NexusSingleton<CommonShopManager>.Instance.GetItemFormat(this.shopData.format);
			this.banner1.SetActive( format == CommonShopItemFormat.best_seller );
			this.banner2.SetActive( format == CommonShopItemFormat.best_price );

			this.bonusObj.SetActive (0 < this.shopData.bonus_count);
			if (bonusObj.activeSelf)
				this.labelBonusValue.text = this.shopData.bonus_count.ToString();			
		}
		break;
		case "diamond":
		{
			var format = NexusSingleton<CommonShopManager>.Instance.GetItemFormat(this.shopData.format);
			this.banner1.SetActive( format == CommonShopItemFormat.best_seller );
			this.banner2.SetActive( format == CommonShopItemFormat.best_price );

			this.bonusObj.SetActive (0 < this.shopData.bonus_count);
			if (bonusObj.activeSelf)
				this.labelBonusValue.text = this.shopData.bonus_count.ToString();			
		}
		break;
		}
		
		
		// Only the effect at item_idx is enabled; an item_idx outside the array turns every effect
		// off.
		for( int i=0; i < this.effects.Length; i++ )
		{
			this.effects[i].SetActive( i == item_idx );
		}

		// EventDelegate.Set replaces existing handlers, so calling SetUI again does not stack
		// OnClickBuy.
		EventDelegate.Set( this.buttonBuy.onClick, 		 OnClickBuy );
		EventDelegate.Set( this.buttonBuyIcon.onClick, 	 OnClickBuy );
	}

	private void OnClickBuy()
	{
		// A click before SetUI has stored an item does nothing.
		if( this.shopData == null ) return;

		NexusSingleton<SoundController>.Instance.PlayFx("Btn_Click");

		NexusSingleton<NexusAnalytics>.Instance.SendCustomEvent("bb_shop_buy", 
			new KeyValuePair<string,string>("ITEM_ID", this.shopData.index)
			);

		MainMenuUIPopupShop uiMain = base.GetComponentInParent<MainMenuUIPopupShop>();		
		uiMain.BuyItem(this.shopData);
	}
}
