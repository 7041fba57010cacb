namespace CharacterSelectorStates
{
    //! ステートのID
    public enum CharacterStateID
    {
        /// <summary>
        /// idle is explicitly 0, so patrol is 1 and story is 2.
        /// </summary>
        idle = 0, //! 待機
        patrol, //! 巡回
        story, //! ステージクリア時のキャラクターストーリー発動中
    };
}
