using System.Linq;
using UnityEngine;

/// <summary>
/// The exchange centre: each game's coins can be exchanged for home coins by the server's
/// offers; its rows and the top bar refresh after an exchange.
/// </summary>
public class MainMenuUIWindowExchangeCenter : NexusNguiWindow
{
    NexusInfo.ExchangeInfo[] offers = new NexusInfo.ExchangeInfo[0];

    /// <summary>
    /// Loads the offers and the user's game coins, then fills the rows.
    /// </summary>
    public void Refresh()
    {
        NexusHomeServer.Instance.RequestAction<NexusReqPacket.GetExchange, NexusResPacket.GetExchange>("get_exchange", new NexusReqPacket.GetExchange(), true, (response, result) =>
        {
            if (result != NexusWebResult.Ok) return;
            offers = response.exchange_info;
            User.Instance.SetUserExchangeInfos(response.user_exchange_info);
            RefreshRows();
        });
    }

    void RefreshRows()
    {
        var rows = GetComponentsInChildren<MainMenuExchangeCenterItemList>(true);
        for (int i = 0; i < rows.Length && i < offers.Length; ++i)
        {
            rows[i].SetUI(User.Instance.GetExchange(offers[i].game_name) ?? new Exchange(offers[i].game_name));
        }
    }

    NexusInfo.ExchangeInfo Offer(CommonType.GAME_NAME game)
    {
        return offers.FirstOrDefault(offer => offer.game_name == game);
    }

    /// <summary>
    /// The home coins an exchange of that game gives.
    /// </summary>
    public long GetExchangeCoin(CommonType.GAME_NAME game)
    {
        var offer = Offer(game);
        return offer != null ? offer.coin : 0;
    }

    /// <summary>
    /// The game coins an exchange of that game takes.
    /// </summary>
    public long GetExchangeCoreCoin(CommonType.GAME_NAME game)
    {
        var offer = Offer(game);
        return offer != null ? offer.game_coin : 0;
    }

    /// <summary>
    /// Whether the user has the game coins the exchange takes.
    /// </summary>
    public bool CompareCoin(CommonType.GAME_NAME game)
    {
        var exchange = User.Instance.GetExchange(game);
        var offer = Offer(game);
        return exchange != null && offer != null && exchange.game_coin >= offer.game_coin;
    }

    public void ExchangeCoin(CommonType.GAME_NAME game)
    {
        NexusHomeServer.Instance.RequestAction<NexusReqPacket.ExchangeCoin, NexusResPacket.ExchangeCoin>("exchange_coin", new NexusReqPacket.ExchangeCoin { game_name = game }, true, (response, result) =>
        {
            if (result != NexusWebResult.Ok) return;
            User.Instance.SetUserExchangeInfos(response.user_exchange_info);
            User.Instance.SetUserGameProperty(response.user_game_property);
            RefreshRows();
            if (NexusSingleton<MainMenuUIController>.HasInstance) NexusSingleton<MainMenuUIController>.Instance.SetUserResourceInfo();
        });
    }
}

/// <summary>
/// The shop popup: an in-app item is bought from the store, any other with currency from the
/// server, after which the user pays its price and gets its rewards (the top bar shows them).
/// </summary>
public class MainMenuUIPopupShop : NexusNguiWindow
{
    public void BuyItem(CommonShopItemData item)
    {
        if (item.iap_product_id != "none")
        {
            var product = NexusSingleton<NexusIAPManager>.Instance.GetProductById(item.iap_product_id);
            if (product != null) NexusSingleton<NexusIAPManager>.Instance.Purchase(product);
            return;
        }

        var request = new CommonReqPacket.Purchase { shop_id = item.index, purchase_type = CommonType.PURCHASE_TYPE.game_currency, game_name = CommonType.GAME_NAME.home };
        NexusHomeServer.Instance.RequestAction<CommonReqPacket.Purchase, CommonResPacket.Purchase>("purchase", request, true, (response, result) =>
        {
            if (result != NexusWebResult.Ok) return;
            User.Instance.SetReward(new CommonInfo.RewardCommonInfo { type = (CommonType.REWARD_TYPE)System.Enum.Parse(typeof(CommonType.REWARD_TYPE), item.price_type[0]), value = -item.price_value[0] });
            User.Instance.SetReward(response.reward_list);
            if (NexusSingleton<MainMenuUIController>.HasInstance) NexusSingleton<MainMenuUIController>.Instance.SetUserResourceInfo();
        });
    }
}
