using UnityEngine;
using LuaInterface;

/// <summary>
/// Clicks on the models under this object: a click on a registered model calls its Lua callback
/// when the Lua validTest (if any) returns true. Disabling the component ignores the clicks.
/// </summary>
public class UIModelInteract : MonoBehaviour
{
	public void luaRegisterClickEvent(GameObject obj, object validTest, object callback)
	{
		UIEventListener.Get(obj).onClick = delegate(GameObject go)
		{
			if (!enabled)
			{
				return;
			}
			LuaFunction test = validTest as LuaFunction;
			if (test != null)
			{
				object[] result = test.Call(go);
				if (result == null || result.Length == 0 || !(result[0] is bool) || !(bool)result[0])
				{
					return;
				}
			}
			((LuaFunction)callback).Call(go);
		};
	}
}
