/*
 * Character codes for the Run game: race, equipment slot and facial expression.
 */
namespace SBRunGame
{
    //! キャラクターの種族
    public enum CharacterRace
    {
        None = 0,
        /// <summary>
        /// Sponge is set to 1 explicitly, so the later races count up to Sandy at 11.
        /// </summary>
        Sponge = 1, //! スポンジ
        Patrick, //! パトリック
        Squid, //! イカックス
        RClass, //! 裏設定Rクラス
        Larry, //! ラリー
        BarnacleBoy, //! バナクルボーイ
        MermaidMan, //! マーメイドマン
        Puff, //! フグマン
        Pearl, //! パール
        Krabs, //! カニカマン
        Sandy, //! サンディ
    };

    //! キャラクター装備
    public enum CharacterEquip
    {
        None = 0,
        /// <summary>
        /// Two character slots (1, 2) come first, then two pet slots (3, 4); None is 0.
        /// </summary>
        Slot1, //! キャラクター1スロット
        Slot2, //! キャラクター2スロット
        PetSlot1, //! ペット1スロット
        PetSlot2, //! ペット2スロット
    };

    //! キャラクターの表情の種類
    public enum FacialEmotionType
    {
        /// <summary>
        /// RANDOM is 0, so a default-initialised field holds RANDOM, not BASE.
        /// </summary>
        RANDOM = 0,
        BASE = 1,
        LOVE = 2,
        HURRAH = 3,
        KIDDING = 4,
        ANGER = 5,
        LAUGH = 6,
        COMEDY = 7,
        DISCOURAGE = 8,
        EMBRRASSED = 9,
        FEAR = 10,
        GOOD = 11,
        HAPPY = 12,
        POOR = 13,
        RAGE = 14,
        SHOCK = 15,
        VERYGOOD = 16,
        VERYPOOR = 17,
        DAMAGE = 18,
        SLEEPING = 19,
        CLOSE = 20,
    };
}
