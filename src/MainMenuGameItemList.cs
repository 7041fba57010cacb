/*
 * Every FixedUpdate, scales and fades one item of a horizontally clipped carousel by its distance
 * from the clip centre. When the item is near the centre, its panel depth is raised and its
 * animator plays "Play"; otherwise it gets the lower depth and "Stop".
 */
using UnityEngine;

public class MainMenuGameItemList : NexusMonoBehaviour
{
	public Animator animator;
	
	public float dist;

	private Transform	 mTrans;
	private UIPanel 	 mPanel;
	private float        cellWidth;
	private float		 downScale;
	private Vector3		 initSize	= Vector3.one;
	private float		 pos;
	private UISprite[] 	 sprites = null;
	private UI2DSprite[] sprites2d = null;
	
	void Start() {
		mTrans		= transform;
		mPanel 		= GetComponent<UIPanel> ();
		cellWidth	= 260f;	// 셀의 옆 길이, 오른쪽 왼쪽 2셀을 의미한다.
		downScale	= 0.45f;

		sprites = GetComponentsInChildren<UISprite>();
		sprites2d = GetComponentsInChildren<UI2DSprite>();
	}

	void FixedUpdate()
	{
		// 클리핑 된 상태에서의 파일 이미지 원점.
		pos = mTrans.localPosition.x - mTrans.parent.parent.GetComponent<UIPanel> ().clipOffset.x;
		dist = Mathf.Clamp (Mathf.Abs (pos), 0f, cellWidth);
		// The expression reduces to (cellWidth - 0.45 * dist) / cellWidth. For dist 0 the scale is
		// 1; for dist 260 or more it is 143/260 = 0.55. The alpha below uses the same value.
		transform.localScale = (cellWidth - dist * downScale) / cellWidth * cellWidth * initSize * (1f/cellWidth);

		float alpha = (cellWidth - dist * downScale) / cellWidth * cellWidth * (1f/cellWidth);
		
		for( int i=0; i < sprites.Length; i++ )
		{
			sprites[i].alpha = alpha;
		}

		for( int i=0; i < sprites2d.Length; i++ )
		{
			sprites2d[i].alpha = alpha;
		}

		// Alpha exceeds 0.9 only when dist is under about 57.8 units, so only the nearly centred
		// item is drawn on top and animates.
		if( alpha > 0.9f )
		{
			if( mPanel.depth != 10 )
			{
				mPanel.depth = 10;
			}
			PlayAnimation("Play");
		}
		else
		{
			if( mPanel.depth != 2 )
			{
				mPanel.depth = 2;
			}
			PlayAnimation("Stop");
		}
	}

    public void PlayAnimation(string anim)
	{
		if( null == animator ) 	return;

		animator.Play (anim);
	}

	public void OnClick()
	{
		NexusSingleton<SoundController>.Instance.PlayFx("slide_icon");
	}
}
