/*
 * Mission target that completes when a shop item of one exact runtime type is equipped. It can be
 * narrowed to a single item variable name, and a list of excluded names can be given. It listens
 * for SELECTABLE_SHOP_ITEM_EQUIPPED only between Activate and DeActivate.
 */
using UnityEngine;
using System;

namespace WB.Missions
{
	public class EquipMissionTarget : MissionTarget
	{
		private Type _type;
		string _varName;
		string[] _invalidVarNames;
		bool _itemEquipped;
		
		
		public EquipMissionTarget(Type typeIn, string varNameIn = null, string[] invalidVarNamesIn = null, string replaceIn = null) : base(replaceIn)
		{
			_type = typeIn;
			_varName = varNameIn;
			_invalidVarNames = invalidVarNamesIn;
		}

		public override void Activate(int missionLevel)
		{
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.SELECTABLE_SHOP_ITEM_EQUIPPED, _HandleSelectableShopItemEquipped);
		}

		public override void DeActivate()
		{
			if (Singleton<EventManager>.exists)
			{
				Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.SELECTABLE_SHOP_ITEM_EQUIPPED, _HandleSelectableShopItemEquipped);
			}
		}

		private void _HandleSelectableShopItemEquipped(BaseEvent evt)
		{
			// The type test is exact equality, so subclasses of _type do not match. A matching
			// item sets the flag and reports completion. Another item of the same type, or an
			// excluded name, clears the flag, so isCompleted follows the last equip of that type.
			// Items of other types leave the flag unchanged.
			Type type = evt.data.GetType();
			if(type == _type)
			{
				ShopItem item = (ShopItem)evt.data;
				if(_varName == null || item.varName == _varName)
				{
					// Check for invalid names
					bool invalidVarName = false;
					if(_invalidVarNames != null)
					{
						for(int i = 0; i < _invalidVarNames.Length; i++)
						{
							if(item.varName == _invalidVarNames[i])
							{
								invalidVarName = true;
								break;
							}
						}
					}
					if(invalidVarName)
					{
						_itemEquipped = false;
					}
					else
					{
						_itemEquipped = true;
						_TargetCompleted();
					}
				}
				else
				{
					_itemEquipped = false;
				}
			}
		}

		public override bool isCompleted()
		{
			return _itemEquipped;
		}
	}
}
