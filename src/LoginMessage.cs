/*
 * Shows at most one login message per run. Rows of LoginMessageTable are tested in table order
 * against up to four named conditions. The first row where all conditions pass opens its NPC
 * window, with the after callback attached to the window's close. funcs maps the condition names
 * stored in master data to LoginMessageFuncs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solleren.Eagle.Network;
using UnityEngine;

public class LoginMessage
{
	public static bool Done = false;

	private static Dictionary<string, Func<int, bool>> funcs = new Dictionary<string, Func<int, bool>>
	{
		{
			"random",
			LoginMessageFuncs.Random
		},
		{
			"always_true",
			LoginMessageFuncs.AlwaysTrue
		},
		{
			"always_false",
			LoginMessageFuncs.AlwaysFalse
		},
		{
			"level",
			LoginMessageFuncs.Level
		},
		{
			"gold",
			LoginMessageFuncs.Gold
		},
		{
			"gacha_point",
			LoginMessageFuncs.GachaPoint
		},
		{
			"lock_hole_num",
			LoginMessageFuncs.LockHoleNum
		},
		{
			"unlock_hole_num",
			LoginMessageFuncs.UnlockHoleNum
		},
		{
			"last_hole_unlock_time",
			LoginMessageFuncs.LastHoleUnlockTime
		},
		{
			"last_login_time",
			LoginMessageFuncs.LastLoginTime
		},
		{
			"last_battle_time",
			LoginMessageFuncs.LastBattleTime
		},
		{
			"last_chat_time",
			LoginMessageFuncs.LastChatTime
		},
		{
			"event_announced",
			LoginMessageFuncs.EventIsInPreparation
		},
		{
			"event_started",
			LoginMessageFuncs.EventIsInSession
		},
		{
			"event_finished",
			LoginMessageFuncs.EventIsFinished
		}
	};

	public static void Show(Action after)
	{
		// During a tutorial, or once a message has already been handled, the method just continues
		// with after.
		if (TutorialManager.Instance.TutorialStep != TutorialStepID.None || Done)
		{
			after();
			return;
		}
		// Done is set before any condition is tested, so later calls skip straight to after even
		// when no row matched.
		Done = true;
		bool windowOpened = false;
		foreach (LOGIN_MESSAGE_DATA item in MasterDataManager.Instance.Get<LoginMessageTable>().All())
		{
			if (RunMethods(item))
			{
				CommonNPCWindow.Open(item.npcWindowCode).OnClose += after;
				windowOpened = true;
				break;
			}
		}
		// The login time is written only after the conditions ran, so last_login_time measures
		// from the previous login.
		PlayerPrefsManager.SetDateTime(PlayerPrefsManager.CharacterKey.LastLoginTime, DateTime.Now);
		// after runs exactly once: either when the opened window closes, or here.
		if (!windowOpened)
		{
			after();
		}
	}

	private static bool RunMethods(LOGIN_MESSAGE_DATA mes)
	{
		// && stops at the first failing condition, so a failed level check means a later random
		// roll never runs.
		return RunMethod(mes.func1, mes.arg1) && RunMethod(mes.func2, mes.arg2) && RunMethod(mes.func3, mes.arg3) && RunMethod(mes.func4, mes.arg4);
	}

	private static bool RunMethod(string name, int param)
	{
		if (string.IsNullOrEmpty(name))
		{
			// An empty slot counts as passing, so a row with no conditions always matches.
			return true;
		}
		if (!funcs.ContainsKey(name))
		{
			// An unknown condition name fails its row.
			Debug.LogWarning($"LoginMessage => Unknown key: {name}");
			return false;
		}
		return funcs[name](param);
	}
}
