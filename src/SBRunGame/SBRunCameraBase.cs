/*
 * Wraps a camera rig whose position and rotation live on two frame transforms, found by name
 * unless set in the inspector. Awake resolves the camera and frames. Start then hands the rig to
 * Initialize on each observer component on this object and its children, and OnDestroy calls
 * Release on them. The culling mask is rebuilt from the base mask captured in Awake, plus any
 * added layers and the current target layer.
 */
using UnityEngine;

namespace SBRunGame
{
	public class SBRunCameraBase : SBRunBehaviorBase 
	{
		// Camera Behavior Base...
		[SerializeField]
		protected Transform _transformMove;
		[SerializeField]
		protected Transform _transformRotation;
		[SerializeField]
		protected Camera _camera;

		public Vector3 position {
			get {
				return _transformMove.localPosition;	
			} set {
				_transformMove.localPosition = value;
			}
		}
		
		public Quaternion rotation {
			get { 
				return _transformRotation.localRotation;	
			} set {
				_transformRotation.localRotation = value;
			}
		}
		
		public Vector3 forward {
			get {
				return _transformMove.forward;
			}
		}

		public Vector3 up {
			get {
				return _transformMove.up;
			}
		}

		public Vector3 right {
			get {
				return _transformMove.right;
			}
		}

		public Vector3 eulerAngles {
			get {
				return _transformRotation.eulerAngles;
			}
		}

		public int cullingMask {
			get {
				return _camera == null ? 0 : _camera.cullingMask;
			}
		}

		public int targetMask {
			get {
				return NexusLayerMask.GetMask( targetLayerName );
			}
		}
		
		public float fieldOfView
		{
			get {
				return _camera == null ? 0 : _camera.fieldOfView;
			}
			set {
				// Before the first change, the camera's current field of view is saved in
				// init_fieldOfView, and later changes keep that saved value unless it was zero.
				if(init_fieldOfView == 0 && _camera != null)
					init_fieldOfView = _camera.fieldOfView;

				if(_camera != null)
					_camera.fieldOfView = value;
			}
		}
		public string targetLayerName { get; protected set; }
		int originLayerMask;
		public float farClipPlane
		{
			get {
				return _camera == null ? 0f : _camera.farClipPlane;
			}
			set {
				if(_camera != null)
					_camera.farClipPlane = value;
			}
		}
		float init_fieldOfView = 0;
		
		public Transform cameraTransform { get { return _camera.transform; } }

		public override void Awake ()
		{
			base.Awake ();

			System.Func<string, Transform> findFrame = (x) => {
				GameObject fr = SBRunUtility.FindGameObject(gameObject, x, true);
				// A missing frame falls back to this object's own transform, so move and rotation
				// may end up sharing one transform.
				return fr != null ? fr.transform : transform;
			};

			if(_camera == null)
				_camera = GetComponentInChildren<Camera>( true );
			
			if(_transformMove == null)
				_transformMove = findFrame("moveFrame");
			
			if(_transformRotation == null)
				_transformRotation = findFrame("rotaionFrame");
			
			// A camera must be found by this point. SetRenderTargetLayer rebuilds the camera mask
			// from this stored value, which overwrites any mask set on the camera elsewhere.
			originLayerMask = _camera.cullingMask;
			_camera.targetTexture = null;

			transform.localPosition = Vector3.zero;
		}

		public void Start()
		{
			ISBRunObserver[] sbObj = gameObject.GetComponentsInChildren<ISBRunObserver>(true);
			foreach(ISBRunObserver ob in sbObj)
			{
				ob.Initialize( this );
			}

		}
		
		public void SetRenderTexture( RenderTexture renderTexture )
		{
			// The old target texture's GPU resources are released before it is replaced.
			if(_camera.targetTexture != null)
				_camera.targetTexture.Release();
			
			_camera.targetTexture = renderTexture;
		}

		public void AddCameraRenderMask( params string[] layerName )
		{
			// Only the stored base mask changes, so the camera sees the new layers at the next
			// SetRenderTargetLayer.
			originLayerMask |= NexusLayerMask.GetMask( layerName );
		}

		public void SetRenderTargetLayer( string _targetLayerName )
		{
			targetLayerName = _targetLayerName;
			// For example, a base mask of 0b0001 with a target on layer 3 gives 0b1001. A previous
			// target layer drops out because the mask starts again from the base.
			_camera.cullingMask = originLayerMask | targetMask;
		}

		public void LookAt( Vector3 lookdir )
		{
			_transformRotation.LookAt (lookdir);
		}

		public override void OnDestroy ()
		{
			ISBRunObserver[] sbObj = gameObject.GetComponentsInChildren<ISBRunObserver>(true);
			foreach(ISBRunObserver ob in sbObj)
			{
				ob.Release();
			}

			base.OnDestroy ();
		}
	}
}
