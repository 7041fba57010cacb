using UnityEngine;

/// <summary>
/// The main menu's bars: the top bar shows the user's coins, diamonds and keys, the bottom bar
/// the user's nickname.
/// </summary>
public class MainMenuUIController : NexusSingleton<MainMenuUIController>
{
    [SerializeField]
    UILabel coinLabel;

    [SerializeField]
    UILabel diamondLabel;

    [SerializeField]
    UILabel keyLabel;

    [SerializeField]
    UILabel nicknameLabel;

    public void SetUserResourceInfo()
    {
        coinLabel.text = User.Instance.coin.ToString().ToCommaValue();
        diamondLabel.text = User.Instance.diamond.ToString().ToCommaValue();
        keyLabel.text = User.Instance.key.ToString();
    }

    public void SetBottomUIInfo()
    {
        nicknameLabel.text = User.Instance.nickname;
    }
}
