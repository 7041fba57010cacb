/*
 * Builds one character entry in a character list. Start hooks the two buttons, fills the fixed
 * localized labels and falls back to Open status only if SetData has not already set one. SetData
 * applies the status first and then fills in the name, level, unlock text, price icon, key reward,
 * selection state and skill description. SetSelected also writes the Open panel, so it has to run
 * after SetStatus, as it does in SetData. Both buttons report a click type and the entry's index
 * to the callback set with SetOnPressed.
 */
using System;
using UnityEngine;

public class PxUICharacterCell : MonoBehaviour
{
    /// <summary>
    /// Integer codes shared with callers: ClickType values are passed to OnPressed, and Status
    /// values come from CharacterStatusData.m_status.
    /// </summary>
    public static class Const
    {
        public static class ClickType
        {
            public const int LevelUp = 0;
            public const int Use = 1;
        }

        public static class Status
        {
            public const int Open = 0;
            public const int Complete = 1;
            public const int Lock = 2;
        }
    }

    /// <summary>
    /// type is a Const.ClickType value; index is the m_index copied from the data in SetData, or -1
    /// if SetData has not run.
    /// </summary>
    public delegate void OnPressed(int type, int index);

    [SerializeField] protected UILabel m_labName;
    [SerializeField] protected UILabel m_labLevel;
    [SerializeField] protected UILabel m_labSkill;
    [SerializeField] protected UITexture m_textCharacter;
    [SerializeField] protected UISprite m_sprBg;

    [SerializeField] protected GameObject m_goSelect;
    [SerializeField] protected UILabel m_labSelected;

    [SerializeField] protected GameObject m_goUnComplete;


    [SerializeField] protected GameObject m_goOpen;
    [SerializeField] protected UIButton m_btnUse;
    [SerializeField] protected UILabel m_labUse;

    [SerializeField] protected GameObject m_goLock;
    [SerializeField] protected UILabel m_labLock;
    [SerializeField] protected UIButton m_btnLevelUp;
    [SerializeField] protected UILabel m_labLevelUp;
    [SerializeField] protected UILabel m_labPrice;
    [SerializeField] protected UISprite m_sprPrice;
    [SerializeField] protected UILabel m_labComplete;

    [SerializeField] protected GameObject m_goKey;
    [SerializeField] protected UILabel m_labKeyAmount;

    protected OnPressed m_onPressed = null;

    protected string m_id = string.Empty;
    protected int m_index = -1;

    /// <summary>
    /// -1 means no status has been applied yet, and Start checks for it before applying the default
    /// Open status.
    /// </summary>
    protected int m_status = -1;
    protected int m_nStatus = -1;

    protected PopCharacterReferenceData m_characterData = null;

    protected bool m_isSelected = false;

    public int index { get { return m_index; } }

    public void Start()
    {
        AddEvent();
        InitLocalization();
        // Start puts the cell into Open status after adding the listeners, unless SetData already
        // set one.
        if (m_status == -1)
            SetStatus(Const.Status.Open);
    }

    /// <summary>
    /// 유저가 캐릭터의 상태를 설정.
    /// </summary>
    public void SetData(CharacterStatusData data, RenderTexture texture, int selectedIndex)
    {
        // A null data returns early and leaves whatever the cell showed before.
        if (data == null)
            return;

        // Status must be set before SetSelected below, because SetSelected overrides the m_goOpen
        // visibility that SetStatus sets.
        SetStatus(data.m_status);

        m_index = data.m_index;
        m_characterData = data.m_characterData;

        m_textCharacter.mainTexture = texture;

        m_labName.text = NexusText.Get(m_characterData.pop_id);

        m_labLevel.text = string.Format("Lv.{0}", m_characterData.level);

        // Compares the unlock level with the last cleared stage: with open_level 10, a last clear
        // of 12 shows the "character_open_1" text, while a last clear of 5 shows the
        // "character_open" text formatted with 10.
        if(m_characterData.open_level <= NexusSingleton<PxUser>.Instance.GetLastClearStage())
        {
            m_labComplete.text = NexusText.Get("character_open_1");
        }
        else
        m_labComplete.text = string.Format(NexusText.Get("character_open"), m_characterData.open_level);
        

        m_labPrice.text = string.Format("{0}", data.m_characterData.price);


        // A price_type that matches neither string leaves the previous sprite in place. A null
        // price_type would throw here, because Equals is called on it.
        if (data.m_characterData.price_type.Equals("diamond"))
        {
            m_sprPrice.spriteName = "Ui_character_diamond";
        }
        else if(data.m_characterData.price_type.Equals("pop_coin"))
        {
            m_sprPrice.spriteName = "ui_character_shellfish";
        }


        // A reward_type of "none" hides the key badge; any other value shows it with the amount,
        // for example "x3" for a reward_value of 3.
        if (m_characterData.reward_type.Equals("none") == true)
        {
            m_goKey.SetActive(false);
        }
        else
        {
            m_goKey.SetActive(true);
            m_labKeyAmount.text = string.Format("x{0}", m_characterData.reward_value);
        }

        if (m_index == selectedIndex)
        {
            SetSelected(true);
        }
        else
        {
            SetSelected(false);
        }

        // When no skill data is found, the skill label keeps its earlier text.
        PopCharacterSkillData skillData = NexusSingleton<PxData>.Instance.GetSkillDataById(m_characterData.skill_id);
        if(skillData != null)
        {
            // param_a, param_b and param_c are read at the same index i as skill_type, so they
            // must be at least as long as it. Each recognized entry adds one line ending in "\n",
            // and unrecognized types or param values add nothing.
            int length = skillData.skill_type.Length;
            string str = string.Empty;
            
            for(int i=0; i<length; i++)
            {
                
                if(skillData.skill_type[i].Equals("score_up"))
                {
                    str = PxString.Chain.Text(str).Text(string.Format(NexusText.Get("Skill_score"), skillData.param_a[i])).Text("\n").Export();
                }else if(skillData.skill_type[i].Equals("gold_up"))
                {
                    str = PxString.Chain.Text(str).Text(string.Format(NexusText.Get("Skill_coin"), skillData.param_a[i])).Text("\n").Export();
                }
                else if(skillData.skill_type[i].Equals("Flyburger"))
                {
                    str = PxString.Chain.Text(str).Text(NexusText.Get("Skill_square_matches")).Text("\n").Export();
                }
                else if(skillData.skill_type[i].Equals("crossmove"))
                {
                    str = PxString.Chain.Text(str).Text(NexusText.Get("Skill_Move_diagonally")).Text("\n").Export();

                }
                else if(skillData.skill_type[i].Equals("block_create"))
                {
                    // For block_create, param_b chooses the item text family and param_c chooses
                    // variant 1 or 2, while param_a fills the number in the format.
                    if(skillData.param_b[i].Equals("it_gm001"))
                    {
                        if(skillData.param_c[i] == 1)
                        {
                            str = PxString.Chain.Text(str).Text(string.Format(NexusText.Get("Skill_rainbow_burger_01"), skillData.param_a[i])).Text("\n").Export();
                        }
                        else if(skillData.param_c[i] == 2)
                        {
                            str = PxString.Chain.Text(str).Text(string.Format(NexusText.Get("Skill_rainbow_burger_02"), skillData.param_a[i])).Text("\n").Export();
                        }
                        
                    }
                    else if(skillData.param_b[i].Equals("it_gm002"))
                    {
                        if (skillData.param_c[i] == 1)
                        {
                            str = PxString.Chain.Text(str).Text(string.Format(NexusText.Get("Skill_bomb_burger_01"), skillData.param_a[i])).Text("\n").Export();
                        }
                        else if (skillData.param_c[i] == 2)
                        {
                            str = PxString.Chain.Text(str).Text(string.Format(NexusText.Get("Skill_bomb_burger_02"), skillData.param_a[i])).Text("\n").Export();
                        }
                    }
                }
                else if(skillData.skill_type[i].Equals("move_count"))
                {
                    // For move_count, only param_c values 2, 3 and 4 produce text, each with its
                    // own localized format taking param_a.
                    if (skillData.param_c[i] == 2)
                    {
                        str = PxString.Chain.Text(str).Text(string.Format(NexusText.Get("Skill_move_01"), skillData.param_a[i])).Text("\n").Export();
                    }
                    else if(skillData.param_c[i] == 3)
                    {
                        str = PxString.Chain.Text(str).Text(string.Format(NexusText.Get("Skill_move_02"), skillData.param_a[i])).Text("\n").Export();
                    }
                    else if(skillData.param_c[i] == 4)
                    {
                        str = PxString.Chain.Text(str).Text(string.Format(NexusText.Get("Skill_move_03"), skillData.param_a[i])).Text("\n").Export();
                   }
                }

            }

            // Assigned only on this path, after every skill entry has been appended.
            m_labSkill.text = str;
         }
        

    }

    

    /// <summary>
    /// 현재의 상태에 맞게 ui설정.
    /// </summary>
    public void SetStatus(int status)
    {
        // Lock and Complete both show the lock panel, while only Open shows the Open panel. The
        // level-up button is enabled only in Complete status.
        m_status = status;

        m_goOpen.SetActive(m_status == Const.Status.Open);
        m_goLock.SetActive(m_status == Const.Status.Lock || m_status == Const.Status.Complete);

        m_btnLevelUp.isEnabled = (m_status == Const.Status.Complete);

        if (m_status == Const.Status.Lock)
        {
            // A locked character is drawn as a black silhouette, and the uncomplete marker is
            // shown.
            m_textCharacter.color = Color.black;
            m_sprBg.spriteName = "box3_character_1";
            m_goUnComplete.SetActive(true);

        }
        else if(m_status == Const.Status.Complete)
        {
            m_textCharacter.color = Color.white;
            m_sprBg.spriteName = "box3_character_1";
            m_goUnComplete.SetActive(false);
        }
        else
        {
            // The Open branch leaves m_goUnComplete as it was.
            m_textCharacter.color = Color.white;
            m_sprBg.spriteName = "box3_character";
        }
    }

    public void SetOnPressed(OnPressed onPressed)
    {
        m_onPressed = onPressed;
    }

    public void SetSelected(bool isSelected)
    {
        m_isSelected = isSelected;

        m_goSelect.SetActive(isSelected);

        // The use panel shows only for an Open entry that is not selected, so selecting the entry
        // swaps it for the selected marker.
        m_goOpen.SetActive(isSelected == false && m_status == Const.Status.Open);
    }

    public void AddEvent()
    {
        m_btnUse.onClick.Add(new EventDelegate(OnClickUse));
        m_btnLevelUp.onClick.Add(new EventDelegate(OnClickBuy));
    }

    public void OnClickUse()
    {
        // Marks only this cell as selected. Any other cell stays selected unless the callback
        // clears it.
        SetSelected(true);

        if (m_onPressed != null)
            m_onPressed(Const.ClickType.Use, m_index);
    }

    public void OnClickBuy()
    {
        if (m_onPressed != null)
            m_onPressed(Const.ClickType.LevelUp, m_index);
    }

    #region locakization
    public void InitLocalization()
    {
        m_labLevelUp.text = NexusText.Get("storage_upgrade");
        // The lock label is a fixed "?" and is not localized.
        m_labLock.text = "?";
        m_labSelected.text = NexusText.Get("storage_equiping");
        m_labUse.text = NexusText.Get("storage_equip");
    }
    #endregion
}
