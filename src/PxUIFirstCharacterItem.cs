/*
 * Shows a selectable character in a carousel, using an animation rendered into a texture. SetData
 * must run first, because every other method uses the renderer it creates. OnCenter plays the GOOD
 * pose with the effect at full scale and goes back to IDLE after the animation time. UnCenter
 * resets to IDLE at half scale and stops both coroutines. OnPlay plays HAPPY and then invokes the
 * SetOnPressed callback once. OnRelease frees the renderer.
 */
using System.Collections;
using UnityEngine;

public class PxUIFirstCharacterItem : NexusMonoBehaviour
{
    public delegate void OnPressed();

    protected OnPressed m_onPressed = null;

    [SerializeField] protected GameObject m_effect = null;
    [SerializeField] protected Animator m_animator = null;
    [SerializeField] protected UITexture m_texture = null;

    protected PxAnimationRenderer m_render = null;

    protected SBPGameCharacterFace m_faceCtrl = null;

    protected Coroutine m_selected = null;
    protected Coroutine m_play = null;
    protected int m_index = -1;
    protected string m_id = string.Empty;

    public string id { get { return m_id; } }
    public int index { get { return m_index; } }

    public override void Awake()
    {
        base.Awake();
    }

    public void SetData(string id, int index)
    {
        m_id = id;
        m_index = index;

        // The renderer is built from the character id and a prefab path made of the prefab root
        // plus the id, and it starts in the IDLE state.
        m_render = PxRTT.Execute.CharacterAnimation(m_id, SBPGameDataDefine.CharacterPrefabRoot + m_id, "IDLE");
        m_texture.mainTexture = m_render.targetTexture;
    }

    public void SetOnPressed(OnPressed onPressed)
    {
        m_onPressed = onPressed;
    }

    public void OnCenter()
    {
        m_effect.SetActive(true);

        // The other state's trigger is reset and the animator rebound before Play, so a leftover
        // trigger cannot switch the animation mid-pose.
        m_render.AnimationResetTrigger("IDLE");
        m_render.Rebind();
        m_render.Play("GOOD", SBPGameCharacterFace.FaceType.Happy);

        m_animator.gameObject.SetActive(true);
        m_animator.enabled = true;
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        if (null != m_play)
            StopCoroutine(m_play);

        // After the renderer's AnimationTime, the coroutine returns the character to IDLE.
        m_selected = StartCoroutine(SelectedCoroutine(m_render.AnimationTime));
    }

    public void UnCenter()
    {
        m_effect.SetActive(false);
        m_render.AnimationResetTrigger("GOOD");
        m_render.Rebind();
        m_render.Play("IDLE", SBPGameCharacterFace.FaceType.Base);

        m_animator.StopPlayback();
        m_animator.enabled = false;
        m_animator.gameObject.SetActive(false);
        // Non-centered items are shown at half scale, and OnCenter restores full scale.
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        if (null != m_play)
            StopCoroutine(m_play);
        if (null != m_selected)
            StopCoroutine(m_selected);
    }

    public void OnPlay()
    {
        m_render.AnimationResetTrigger("IDLE");
        m_render.AnimationResetTrigger("GOOD");
        m_render.Rebind();
        m_render.Play("HAPPY", SBPGameCharacterFace.FaceType.Happy);

        // The selection animator is hidden and the pending return to IDLE is stopped, so it cannot
        // interrupt HAPPY.
        m_animator.gameObject.SetActive(false);
        if (null != m_selected)
            StopCoroutine(m_selected);

        m_play = StartCoroutine(PlayCoroutine(m_render.AnimationTime));
    }

    public void OnRelease()
    {
        m_render.Release();
    }

    public IEnumerator SelectedCoroutine(float time)
    {

        yield return new WaitForSeconds(time);
        m_render.AnimationResetTrigger("GOOD");
        m_render.Rebind();
        m_render.Play("IDLE", SBPGameCharacterFace.FaceType.Base);
    }

    public IEnumerator PlayCoroutine(float time)
    {
        yield return new WaitForSeconds(time);
        if (m_onPressed != null)
        {
            m_onPressed();
            // Cleared after firing, so the callback runs at most once for each SetOnPressed call.
            m_onPressed = null;
        }

    }
}
