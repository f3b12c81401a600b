/*
 * Runs reflective method calls and property reads and writes on the thread that owns an
 * ISynchronizeInvoke object. Each public method checks InvokeRequired; if set, it wraps itself in
 * a matching delegate and calls Invoke, which blocks until the same method runs on the owning
 * thread, where the branch that looks up the member by name does the work. Names that match no
 * member are ignored and yield null.
 */
namespace Belveza.Ftp4Elo.Configuration.UI;


using System;
using System.ComponentModel;        // For ISynchronizeInvoke
using System.Reflection;            // For PropertyInfo

public class ThreadSafePropertySetter
{
    private ISynchronizeInvoke m_syncInvokeObject = null;

    /// <summary>
    /// The object is dereferenced on every call, so it must not be null.
    /// </summary>
    public ThreadSafePropertySetter(ISynchronizeInvoke syncObject)
    {
        m_syncInvokeObject = syncObject;
    }
    /// <summary>
    /// These delegates mirror the method signatures so the methods can pass themselves to Invoke.
    /// </summary>
    public delegate void SetCtrlPropertyDelegate(object ctrl, string propName, object propValue);

    public delegate object GetCtrlPropertyDelegate(object ctrl, string propName);

    public delegate object CallMethodDelegate(object hostClass, string methodName,
                                  object[] methodParams);



    public object CallMethod(object hostClass, string methodName,
                         object[] methodParams)
    {
        if (m_syncInvokeObject.InvokeRequired)
        {
            return m_syncInvokeObject.Invoke(
                        new CallMethodDelegate(CallMethod),
                         new object[] { hostClass, methodName, methodParams });
        }
        else
        {

            MethodInfo method = null;
            // With no arguments the parameterless overload is sought; otherwise the method is
            // found by name alone.
            if ((methodParams == null) || (methodParams.Length == 0)) method = hostClass.GetType().GetMethod(methodName, new Type[0]);
            else method = hostClass.GetType().GetMethod(methodName);

            object returnValue = null;

            if (method != null)
            {
                returnValue = method.Invoke(hostClass, methodParams);
            }

            // Null both when no method matches and when the method returns void.
            return returnValue;
        }
    }

    public object GetCtrlProperty(object ctrl, string propName)
    {
        object returnValue = null;

        if (m_syncInvokeObject.InvokeRequired)
        {
            return m_syncInvokeObject.Invoke(
                        new GetCtrlPropertyDelegate(GetCtrlProperty),
                         new object[] { ctrl, propName });
        }
        else
        {

            PropertyInfo propInfo = ctrl.GetType().GetProperty(propName);

            if (propInfo != null)
            {
                returnValue = propInfo.GetValue(ctrl, null);
            }

            return returnValue;
        }
    }

    public void SetCtrlProperty<templ>(object ctrl, string propName, templ propValue)
    {
        SetObjectProperty(ctrl, propName, propValue);
    }

    public void SetObjectProperty(object obj, string propName, object propValue)
    {
        if (m_syncInvokeObject.InvokeRequired)
        {
            // Marshals through SetCtrlProperty<object>, which calls back into this method on the
            // owning thread.
            m_syncInvokeObject.Invoke(
                        new SetCtrlPropertyDelegate(SetCtrlProperty<object>),
                         new object[] { obj, propName, propValue });
        }
        else
        {
            PropertyInfo propInfo = obj.GetType().GetProperty(propName);

            if (propInfo != null)
            {
                if (propValue == null)
                    propInfo.SetValue(obj, null, null);
                else
                    propInfo.SetValue(obj, propValue, null);
            }
        }
    }
}
