/// <summary>
/// Shared constants: action points recover 1 unit per interval whose value is 10 × 60 × 1000 =
/// 600,000; daily quests and daily quest rewards are both capped at five; item and block types,
/// where BlockType.None is -1 so Normal is 0; action codes spaced a million apart; object ids
/// 9000001 to 9000003; item type ids 0 to 3; and quest types 101 × 100 + 1 = 10101 and 201 × 100 +
/// 1 = 20101, with idle, running and complete statuses.
/// </summary>
public static class TxConst
{
    public const int ActionPointRecoveryUnit = 1;
    public const int ActionPointRecoverySeconds = 10 * 60 * 1000;

    public const int DailyQuestRewardMaxCount = 5;
    public const int DailyQuestMaxCount = 5;

    public enum ItemType
    {
        None,
        Score,
        Exp,
        Time,
        Bubble,
        Reduce,
        Random,
    }

    public enum BlockType
    {
        None = -1,
        Normal,
        Magical,
        King,
    }

    public static class Action
    {
        public const int Generate = 1000000;
        public const int Destroy = 2000000;
        public const int DestroyPhysics = 3000000;
        public const int Time = 4000000;
    }

    public static class Object
    {
        public const int Coin = 9000001;
        public const int Cash = 9000002;  
        public const int Heart = 9000003;
    }

    public static class Item
    {
        public static class Type
        {
            public const int AddXp = 0;
            public const int AddTime = 1;
            public const int MagicBubble = 2;
            public const int BlockCount = 3;
        }
    }

    public static class Quest
    {
        public enum Type
        {
            GetObject = 101 * 100 + 1,
            UseObject = 201 * 100 + 1,
        }

        public enum Status
        {
            Idle,
            Running,
            Complete,
        }
    }   
}
