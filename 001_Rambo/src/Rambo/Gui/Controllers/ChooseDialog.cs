/*
 * Shows two choices side by side. Init picks the left and right parents configured for the choice
 * type, creates one block from that type's prefab under each parent, and passes each block its
 * ChoiceData.
 */
using System;
using System.Linq;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Utils.GuiEffect;
using UnityEngine;
namespace Rambo.Gui.Controllers
{
	public class ChooseDialog : GuiController
	{				
		public enum ChoiceType
		{
			Simple,
			WithReward
		}

		/// <summary>
		/// Maps a choice type to the two parent transforms set in the inspector.
		/// </summary>
		[Serializable]
		public class ChoiceToParent
		{
			public ChoiceType type;
			public Transform leftParent;
			public Transform rightParent;
		}

		[SerializeField] private ChoiceToParent[] _parents;
		[SerializeField] private GameObject _choiceBlockPrefab;
		[SerializeField] private GameObject _rewardBlockPrefab;
		/// <summary>
		/// First throws when no entry matches the type. Assigning transform.parent keeps each
		/// block's world position.
		/// </summary>
		public void Init(ChoiceType type, ChoiceData leftChoiceData, ChoiceData rightChoiceData)
		{
			var parent = _parents.First(p => p.type == type);
			
			switch(type)
			{
			case ChoiceType.Simple:
				{
					var instance = Instantiate(_choiceBlockPrefab) as GameObject;
					instance.SetActive(true);
					instance.transform.parent = parent.leftParent;
					instance.GetComponent<ChoseRewardBlock>().SetBlockData(leftChoiceData);
					
					var instance2 = Instantiate(_choiceBlockPrefab) as GameObject;
					instance2.SetActive(true);
					instance2.transform.parent = parent.rightParent;
					instance2.GetComponent<ChoseRewardBlock>().SetBlockData(rightChoiceData);
				}
				break;
			case ChoiceType.WithReward:
				{
					var instance = Instantiate(_rewardBlockPrefab) as GameObject;
					instance.SetActive(true);
					instance.transform.parent = parent.leftParent;
					instance.GetComponent<ChoseRewardBlock>().SetBlockData(leftChoiceData);
					
					var instance2 = Instantiate(_rewardBlockPrefab) as GameObject;
					instance2.SetActive(true);
					instance2.transform.parent = parent.rightParent;
					instance2.GetComponent<ChoseRewardBlock>().SetBlockData(rightChoiceData);
				}
				break;
			}
		}
		
		/// <summary>
		/// Values passed to ChoseRewardBlock.SetBlockData for one side of the choice.
		/// </summary>
		public class ChoiceData
		{
			public string Title;
			public string[] ResourceTypes;
			public int[] ResourceAmounts;
			public Action Callback;
		}
	}
}
