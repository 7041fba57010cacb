using UnityEngine;

/// <summary>
/// The puzzle game's top menu: hearts and coins of the puzzle game info.
/// </summary>
public class SBPGameTopMenuGoodsManager : SBPGameMonoBehaviourSingleton<SBPGameTopMenuGoodsManager>
{
    [SerializeField]
    UILabel heartLabel;

    [SerializeField]
    UILabel coinLabel;

    public void UpdateCurrencies()
    {
        var property = NexusSingleton<SBPGameDataDefine>.Instance.PopGameInfo.property;
        heartLabel.text = property.heart.ToString();
        coinLabel.text = property.coin.ToString().ToCommaValue();
    }
}
