/*
 * Awake hooks the box button so that each click opens the reward box popup as the lobby caller,
 * passing 0 and null.
 */
using UnityEngine;

public class PxUIRewardBox : NexusMonoBehaviour
{
	public PxUIRewardBox() { }
	
	[SerializeField]
	private UIButton m_btnBox;

	public override void Awake()
	{
		base.Awake();
		AddOnClickEvent();
	}

	public void AddOnClickEvent()
	{
		m_btnBox.onClick.Add(new EventDelegate(OnClickBox));
	}

	public void OnClickBox()
	{
		PxUIRewardBoxPopup.Show(PxUIRewardBoxPopup.Caller.Lobby, 0,null);
	}
}
