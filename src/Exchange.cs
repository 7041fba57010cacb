using System;

/// <summary>
/// 각 유저의 보유한 각 게임별 굴뚝 코인 또는 health 를 가지고 있는 객체입니다.
/// </summary>
[Serializable]
public class Exchange {
    /// <summary>
    /// User keeps at most one Exchange per gameType and overwrites its game_coin on each update.
    /// </summary>
    public CommonType.GAME_NAME     gameType;
    public long                     game_coin;

    public Exchange(CommonType.GAME_NAME game_name)
    {
        this.gameType = game_name;
    }
}
