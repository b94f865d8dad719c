/*
 * Displays tutorial overlays on one canvas: a speech bubble placed at a left or right anchor, a
 * short message, a lockdown message over a black background, a two-option reward choice built from
 * mission quest state, and a fade to black. _background is shared state: showing a bubble or short
 * message turns it off, while the lockdown message and the fade turn it on. ShowChoice stores a
 * callback that ActionChosen fires once and then clears.
 */
using Elravan.Gui;
using Elravan.Locale;
using Rambo.SharedLogic;
using Elravan.Gui;
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class TutorialDialog : MonoBehaviour
	{
		[SerializeField] private RectTransform _speechBubbleRightPosition;
		[SerializeField] private RectTransform _speechBubbleLeftPosition;
		[SerializeField] private SpeechBubble _speechBubblePrefab;
		
		[SerializeField] private GameObject _shortMessage;
		[SerializeField] private Text _shortMessageText;
		[SerializeField] private Image _background;
		[SerializeField] private Text _reward1Text;
		[SerializeField] private Text _reward2Text;
		[SerializeField] private List<NpcRewardSelectionLayout> _npcRewards;
		[SerializeField] private GameObject _npcSelect1;
		[SerializeField] private GameObject _npcSelect2;
		[SerializeField] private Text _npcSelect1Text;
		[SerializeField] private Text _npcSelect2Text;
		[SerializeField] private Text _topText;
		[SerializeField] private GameObject _rewardPrefab;
		[SerializeField] private GameObject _tapToContinue;



		/// <summary>
		/// The one live bubble instance; ShowSpeechBubble replaces it and HideSpeechBubble or
		/// OnDestroy destroys it.
		/// </summary>
		private SpeechBubble _speechBubbleObject;
		/// <summary>
		/// Set by ShowChoice before the panels are built, because InitPanel reads it to offset
		/// reward elements when the choice has a single NPC.
		/// </summary>
		private bool _oneNpcLayout;
		private IEnumerator _fadeInBlackAnimation;
		private Action<int> _callback;

		/// <summary>
		/// Editor-configured link between a reputation type string ("force" or "loyality" in
		/// ShowChoice) and the panel and container that hold its reward elements.
		/// </summary>
		[Serializable]
		public class NpcRewardSelectionLayout
		{
			public string reputationType;
			public GameObject selectionPanel;
			public GameObject rewardContainer;
		}

		/// <summary>
		/// Any location other than Right, Middle included, uses the left anchor. The old bubble is
		/// destroyed first, so at most one bubble exists at a time.
		/// </summary>
		public void ShowSpeechBubble(string text, TutorialNpc.NpcLocation position, string icon = null, Action onUnitView = null)
		{
			HideSpeechBubble();

			var runtimeParent = position == TutorialNpc.NpcLocation.Right ? _speechBubbleRightPosition : _speechBubbleLeftPosition;
			_speechBubbleObject = _speechBubblePrefab.gameObject.InstantiateInParent<SpeechBubble>(runtimeParent);
			_speechBubbleObject.InitSpeechBubbleContent(text, position, icon, onUnitView);
			_background.enabled = false;

			_tapToContinue.SetActive( true );

		}

		/// <summary>
		/// Also hides the tap-to-continue prompt that ShowSpeechBubble turns on.
		/// </summary>
		public void HideSpeechBubble()
		{
			if( _speechBubbleObject != null )
			{
				Destroy( _speechBubbleObject.gameObject );
			}

			_tapToContinue.SetActive( false );
		}

		public void ShowShortMessage(string text)
		{
			_shortMessage.SetActive(true);
			_shortMessageText.text = text.TryGet();
			_background.enabled = false;
		}

		/// <summary>
		/// Unlike HideLockDownMessage, this leaves the background untouched.
		/// </summary>
		public void HideShortMessage()
		{
			if( _shortMessage != null )
			{
				_shortMessage.SetActive(false);
			}
			
		}

		/// <summary>
		/// Uses the same message panel as ShowShortMessage but puts an opaque black background
		/// behind it.
		/// </summary>
		public void ShowLockDownMessage(string text)
		{
			_shortMessage.SetActive(true);
			_shortMessageText.text = text.TryGet();
			_background.enabled = true;
			_background.color = Color.black;
		}

		public void HideLockDownMessage()
		{
			if (_shortMessage != null)
			{
				_shortMessage.SetActive(false);
			}

			if( _background != null )
			{
				_background.enabled = false;
			}
		}

		/// <summary>
		/// textes[0] goes to the force panel and textes[1] to the loyality panel, so the choice
		/// needs at least two texts. The current stage's quest states need entries under both keys.
		/// </summary>
		public void ShowChoice(DefData defs, MissionDialogDef_dialogs_element_choice dialogChoice, MissionState missionState, Action<int> callback)
		{
			_callback = callback;
			_topText.gameObject.SetActive(true); 
			_topText.text = dialogChoice.subject.TryGet();
			
			_oneNpcLayout = dialogChoice.npcs.Length == 1;
			
			// A stage index of -1 is read as stage 0.
			int currentStageIndex = missionState.currentStageIndex != -1 ? missionState.currentStageIndex : 0;
			InitPanel( defs, dialogChoice.textes[ 0 ].TryGet(), _npcSelect1, _npcSelect1Text, _reward1Text, missionState.questStates[ currentStageIndex ][ "force" ], "force" );
			InitPanel( defs, dialogChoice.textes[ 1 ].TryGet(), _npcSelect2, _npcSelect2Text, _reward2Text, missionState.questStates[ currentStageIndex ][ "loyality" ], "loyality" );
		}

		/// <summary>
		/// Needs an _npcRewards entry whose reputationType matches, because the Find result is used
		/// without a check. Item and reputation rewards each add their own element to the
		/// container. If there is neither, only the plain select object with the text is shown.
		/// </summary>
		private void InitPanel(DefData defs, string text, GameObject selectObj, Text selectText, Text rewardText, MissionQuestState questState, string reputationType)
		{
			var npcLayout = _npcRewards.Find( x => x.reputationType == reputationType );
			
			if (questState.reward != null)
			{
				npcLayout.selectionPanel.gameObject.SetActive( true );
				var resetRewardElement = _rewardPrefab.InstantiateInParent<DailyQuestRewardElement>(npcLayout.rewardContainer.transform);
				// rewardText gets the option text only when there is an item reward. Otherwise it
				// keeps its previous value.
				rewardText.text = text;
				resetRewardElement.Init(defs, questState.reward);
				if (_oneNpcLayout)
				{
					// With one NPC, force elements move to x = 50 and loyality elements to x =
					// -50.
					SetXPos(resetRewardElement, reputationType == "force" ? 50 : -50);
				}
			}
			
			if (questState.reputationReward != null)
			{
				npcLayout.selectionPanel.gameObject.SetActive( true );
				var resourceRewardElement = _rewardPrefab.InstantiateInParent<DailyQuestRewardElement>(npcLayout.rewardContainer.transform);
				resourceRewardElement.InitResourceReward(reputationType, questState.reputationReward.Value);
				if (_oneNpcLayout)
				{
					SetXPos(resourceRewardElement, reputationType == "force" ? 50 : -50);
				}
			}
			
			if (questState.reputationReward == null && questState.reward == null)
			{
				selectObj.SetActive(true);
				selectText.text = text;
			}
		}

		/// <summary>
		/// Changes only the x of the anchored position and keeps y. The element's transform must be
		/// a RectTransform or the cast throws.
		/// </summary>
		private void SetXPos(DailyQuestRewardElement elem, float x)
		{
			var pos = (RectTransform)elem.transform;
			var anchoredPos = pos.anchoredPosition;
			anchoredPos.Set(x, pos.anchoredPosition.y);
			pos.anchoredPosition = anchoredPos;
		}
		
		/// <summary>
		/// The callback is cleared after one call, so more clicks do nothing until ShowChoice sets
		/// a new one.
		/// </summary>
		public void ActionChosen(int actionIdx)
		{
			if (_callback != null)
			{
				_callback.Invoke(actionIdx);
			}
			_callback = null;
		}

		/// <summary>
		/// Any running fade is stopped first, so two coroutines never write the background color at
		/// once.
		/// </summary>
		public void StartFadeInBack(float time)
		{
			StopFadeInBack();
			_background.enabled = true;
			_fadeInBlackAnimation = FadeInBlackAnimation(time);
			StartCoroutine(_fadeInBlackAnimation);
		}	
		
		/// <summary>
		/// Also hides the background, which removes a finished fade or a lockdown background.
		/// </summary>
		public void StopFadeInBack()
		{
			if (_fadeInBlackAnimation != null)
			{
				StopCoroutine(_fadeInBlackAnimation);
				_fadeInBlackAnimation = null;
			}
			_background.enabled = false;
		}

		/// <summary>
		/// Alpha rises linearly from transparent to black. With time = 2, after 0.5 seconds the
		/// alpha is 0.25. The loop ends before the fraction reaches 1, so black is set after the
		/// loop. If time is 0 or less, the loop is skipped and the color becomes black at once.
		/// </summary>
		IEnumerator FadeInBlackAnimation(float time)
		{
			for (float timePass = 0; timePass < time; timePass += Time.deltaTime)
			{
				_background.color = Color.Lerp(new Color(0,0,0,0), Color.black, timePass / time);
				yield return null;
			}
			_background.color = Color.black;
		}

		/// <summary>
		/// Destroys the bubble together with the dialog.
		/// </summary>
		private void OnDestroy()
		{
			HideSpeechBubble();
		}
	}
}
