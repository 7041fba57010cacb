/*
 * List row bound to one Exchange. SetUI stores the Exchange, wires the button, and fills both coin
 * labels and the disabled overlay from the parent MainMenuUIWindowExchangeCenter. It then picks
 * the currency icon by game type. A click forwards the exchange to the same parent window, unless
 * the overlay is showing.
 */
using UnityEngine;

public class MainMenuExchangeCenterItemList : NexusMonoBehaviour
{
    public UILabel  labelExCoin;
    public UILabel  labelHomeCoin;
    public UISprite iconTargetCurrency;
    public UIButton buttonExchange;

    private Exchange exchange = null;

    public void SetUI(Exchange _exchange)
    {
        this.exchange = _exchange;

        // EventDelegate.Set replaces the button's existing handlers, so repeated SetUI calls do
        // not stack OnClickExchangeButton.
        EventDelegate.Set(buttonExchange.onClick, OnClickExchangeButton);

        MainMenuUIWindowExchangeCenter ui = base.GetComponentInParent<MainMenuUIWindowExchangeCenter>();
        if (null != ui)
        {
            labelHomeCoin.text  = ui.GetExchangeCoin (this.exchange.gameType).ToString().ToCommaValue();
            labelExCoin.text    = ui.GetExchangeCoreCoin(this.exchange.gameType).ToString().ToCommaValue();
            
            GameObject goBuyDisabled = buttonExchange.gameObject.transform.FindChild("Disabled").gameObject;
            if (null != goBuyDisabled)
            {
                // The Disabled child is shown when the parent's CompareCoin returns false for this
                // game type, and OnClickExchangeButton reads that same active state to ignore
                // clicks.
                goBuyDisabled.SetActive(!ui.CompareCoin(this.exchange.gameType));
            }
        }

        switch (this.exchange.gameType)
        {
            case CommonType.GAME_NAME.run:
                iconTargetCurrency.spriteName = "run_hamburger";
                break;
            case CommonType.GAME_NAME.pop:
                iconTargetCurrency.spriteName = "pop_coin";
                break;
            case CommonType.GAME_NAME.tsum:
                iconTargetCurrency.spriteName = "icon_tsum_coin_1";
                // Only tsum changes the scale. run and pop leave it untouched, so a row once set
                // to tsum keeps the 1.5 scale.
                iconTargetCurrency.gameObject.transform.localScale = new UnityEngine.Vector3(1.5f, 1.5f, 1f);
                break;
        }
    }

    private void OnClickExchangeButton()
    {
        GameObject goBuyDisabled = buttonExchange.gameObject.transform.FindChild("Disabled").gameObject;
        if (goBuyDisabled.activeSelf)
            return;

        MainMenuUIWindowExchangeCenter ui = base.GetComponentInParent<MainMenuUIWindowExchangeCenter>();
        if (null != ui)
        {
            ui.ExchangeCoin(exchange.gameType);
        }
    }
}
