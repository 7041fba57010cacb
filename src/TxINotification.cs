/*
 * Receives gameplay updates: score, coins at a position, fever and skill progress as current over
 * max, timer, combo, chain scores, and fever start and end.
 */
using UnityEngine;

public interface TxINotification
{
    void OnUpdateTotalScore(long score);
    void OnUpdateCoin(Vector3 start, long coin);
    void OnUpdateFever(long curr, long max);
    void OnUpdateSkillPoint(long curr, long max);
    void OnUpdateTimer(double time, double max);
    void OnUpdateCombo(int combo);
    void OnExpiredCombo();
    void OnUpdateScore(Vector3 position, int blockCount, int chainCount, long score);
    void OnStartFever();
    void OnEndedFever();
}
