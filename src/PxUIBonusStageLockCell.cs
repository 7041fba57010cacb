/*
 * Shows one bonus stage as a button cell. SetData fills the stage label and the three star sprites
 * from the lock data and looks up the stage's reference data. SetStatus either tints the cell and
 * enables it, or greys it out and shows the lock. A click passes the cell to the callback given to
 * SetCallback only once, because the callback is cleared after it fires.
 */
using UnityEngine;

public class PxUIBonusStageLockCell : PxUIStageButtonBase
{
    public delegate void OnPressed(PxUIStageButtonBase buttonBase);

    protected OnPressed m_onPressed;

    [SerializeField] protected UISprite m_sprBg;
    [SerializeField] protected UILabel m_labStage;
    [SerializeField] protected UIButton m_btnCell;

    [SerializeField] protected GameObject m_goLock;
    [SerializeField] protected UIGrid m_grid;
    [SerializeField] protected UISprite[] m_sprStar = new UISprite[3];

    /// <summary>
    /// Stays -1 until SetData stores the index the caller passes in.
    /// </summary>
    protected int m_index = -1;

    public override void Awake()
    {
        base.Awake();
        m_btnCell.onClick.Add(new EventDelegate(OnClickCell));
    }

    public void SetData(PxBonusStageLockData data, int index)
    {
        m_index = index;

        if (data != null)
        {
            _stageReferenceData = NexusSingleton<PxData>.Instance.GetStageDataById(data.m_stageId);

            //해당 스테이지의 문자
            //### STAGE
            m_labStage.text = string.Format("{0} STAGE", data.m_stage);

            //해당 스테이지 내 받은 별
            m_star = data.m_star;

            // Fills the first m_star slots and leaves the rest as empty backgrounds, so a value of
            // 2 gives two filled stars and one empty slot.
            for (int i = 0; i < 3; i++)
            {
                if (i < m_star) m_sprStar[i].spriteName = "ui_star_small";
                else
                    m_sprStar[i].spriteName = "ui_star_big_bg";
            }
        }

        // Runs even when data is null, so the grid is laid out again on every SetData call.
        m_grid.Reposition();
    }

    /// <summary>
    /// 스테이지의 오픈여부에 따라 이미지의 색상 변경
    /// </summary>
    public void SetStatus(bool isOpen)
    {
        m_goLock.SetActive(!isOpen);
        // Disables the UIButton component itself, so a locked cell ignores clicks while still
        // showing its lock object.
        m_btnCell.enabled = isOpen;

        if (isOpen)
        {
            m_sprBg.color = Color.white;
            m_labStage.color = Color.white;

            for (int i = 0; i < 3; i++)
            {
                m_sprStar[i].color = Color.white;
            }
        }
        else
        {
            m_sprBg.color = Color.gray;
            m_labStage.color = Color.gray;

            for (int i = 0; i < 3; i++)
            {
                m_sprStar[i].color = Color.gray;
            }
        }
    }

    public void SetCallback(OnPressed onPressed)
    {
        m_onPressed = onPressed;
    }

    public void OnClickCell()
    {
        if (m_onPressed != null)
        {
            m_onPressed(this);
            // The next click does nothing until SetCallback supplies a callback again.
            m_onPressed = null;
        }
    }
}
