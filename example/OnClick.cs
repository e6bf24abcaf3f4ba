using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// A button's OnClick list, as a Unity scene wires it: calls made by `click NAME` after the
// pointer-down handlers. Kept as a component so that clones of a prefab call their own copies.
public class OnClick : MonoBehaviour
{
    public List<Call> calls = new List<Call>();

    public void Invoke()
    {
        foreach (Call call in calls.ToArray())
        {
            call.Invoke();
        }
    }
}

[Serializable]
public class Call
{
    public UnityEngine.Object target;
    public string method;
    public string argument;

    public void Invoke()
    {
        if (target == null) return;
        // A call that the scene wires to a prefab spawns a copy of it.
        if (method == "Instantiate")
        {
            UnityEngine.Object.Instantiate(target);
            return;
        }
        MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
        ParameterInfo[] parameters = info.GetParameters();
        object[] arguments = parameters.Length == 0 ? null
            : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
        try
        {
            info.Invoke(target, arguments);
        }
        catch (TargetInvocationException e)
        {
            Host.LogError(e.InnerException.ToString());
        }
    }
}
