/*
 * Draws a line from the top edge of one chosen strip to the bottom edge of its target top-row
 * holder; BlockCreatorTT picks both. Update redraws only after the strip moves: it passes the two
 * edge heights to the material's _Top and _Bottom floats, then stretches and turns the line
 * between them. GameLogicTT switches it vivid or pale as the highlight changes, and fades it out
 * at the end.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.SlingShotGame
{
	class BoostLineActor : MonoBehaviour
	{
		private BlockActorTT blockActor;
		private HolderActor holderActor;

		public Transform lineTransform;
		private Vector3 lastPosition;
		public MeshRenderer lineRenderer;
		private Material lineMaterial;
		private readonly string TOP = "_Top";
		private readonly string BOTTOM = "_Bottom";

		private Color PALE_COLOR;
		public Color VIVID_COLOR;
		public Color CLEAR_COLOR = new Color(0,0,0,0);
		private bool startedFadingOutLine;
		private Color tweenStartColor;
		private float tweenTime = 0.1f;
		private float timeFromTweenStart;
		private bool isVividColor;

		private readonly float EXPAND_FACTOR = 1.05f;

		internal void SetBoostedBlockActor (BlockActorTT blockActor) {
			this.blockActor = blockActor;
		}
		internal void SetHolder (HolderActor holderActor) {
			this.holderActor = holderActor;
		}
		
		void Start () {
			// The far-away start value forces a redraw on the first Update; the line then starts
			// clear until TestCurrentHolderActor makes it vivid or pale.
			lastPosition = new Vector3(-10000,10000,1000);
			lineMaterial = lineRenderer.material;
			PALE_COLOR = new Color(VIVID_COLOR.r,VIVID_COLOR.g,VIVID_COLOR.b,0.3f);
			SetVividColor();
			startedFadingOutLine = false;
			SetClearColor();
		}

		void Update () {
			if(startedFadingOutLine) {
				timeFromTweenStart += Time.deltaTime;
				// Fades alpha from its value at FadeOutLine down to 0 over tweenTime (0.1 s); once
				// that time has passed, the object is deactivated, which stops further Updates.
				if(timeFromTweenStart >= tweenTime) 
				{
					DisableLine();
				}
				lineMaterial.color = new Color(tweenStartColor.r,tweenStartColor.g,tweenStartColor.b,Mathf.Lerp(tweenStartColor.a,0.0f,timeFromTweenStart / tweenTime));
			}
			if(blockActor != null && blockActor.transform.position != lastPosition) {
				Vector3 topPosition = new Vector3(holderActor.transform.position.x,holderActor.transform.position.y - holderActor.transform.localScale.y / 2,5);
				Vector3 bottomPosition = new Vector3(blockActor.transform.position.x,blockActor.transform.position.y + blockActor.transform.localScale.y / 2,5);
				
				lineMaterial.SetFloat(TOP,topPosition.y);
				lineMaterial.SetFloat(BOTTOM,bottomPosition.y);
				// The strip's top edge rising above the holder's bottom edge while the line is
				// vivid means the strip reached its target, so the line is removed.
				if(topPosition.y < bottomPosition.y) {
					if(isVividColor) {
						DisableLine();
					}
				}
				
				// The length is the edge distance stretched by 5%; the child is offset by half the
				// unstretched length so the line starts at this object's origin, which is placed
				// on the strip.
				lineTransform.localScale = new Vector3(0.25f,Vector3.Distance(topPosition, bottomPosition)*EXPAND_FACTOR,1);
				lineTransform.localPosition = new Vector3(0,lineTransform.localScale.y / 2 / EXPAND_FACTOR,0);
				
				transform.position = bottomPosition;
				// Vector3.Angle is unsigned. A strip straight below the holder gives 90°, so no
				// turn and the line points up; a strip to the left gives more than 90°, a negative
				// z turn that tilts the line right toward the holder.
				float angle = 90 - Vector3.Angle(Vector3.right,bottomPosition-topPosition);
				transform.eulerAngles = new Vector3(0,0,angle);				
			}
			
			lastPosition = blockActor.transform.position;
		}
		
		internal void FadeOutLine () {
			startedFadingOutLine = true;
			timeFromTweenStart = 0;
			tweenStartColor = lineMaterial.color;
		}
		
		internal void DisableLine () {
			gameObject.SetActive(false);
		}
		
		internal void SetPaleColor () {
			isVividColor = false;
			lineMaterial.color = PALE_COLOR;
		}

		internal void SetVividColor () {
			isVividColor = true;
			lineMaterial.color = VIVID_COLOR;
		}

		internal void SetClearColor () {
			isVividColor = false;
			lineMaterial.color = CLEAR_COLOR;
		}
		
		internal void TestCurrentHolderActor (HolderActor holderActor) {
			if(this.holderActor == holderActor) {
				SetVividColor();
			}
			else {
				SetPaleColor();
			}
		}
	}
}
