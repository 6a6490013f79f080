/*
 * On Awake, builds a runtime method that takes one float and forwards it to TestMethod, then
 * invokes it once with 0.5, which logs that value.
 */
using UnityEngine;
using System;
using System.Reflection.Emit;

public class DynamicMethodCaller : MonoBehaviour
{
    public delegate void DynamicDelegate(float t);

    void Awake()
    {
        CreateDynamicMethod();
    }

    void CreateDynamicMethod()
    {
        Type[] typeArr = {typeof(float)};
        DynamicMethod method = new DynamicMethod("Test", null, typeArr);
        ILGenerator il = method.GetILGenerator();

        il.Emit(OpCodes.Nop);
        il.Emit(OpCodes.Ldarg, 0);
        // TestMethod is static, so its MethodInfo can be called with the loaded argument as the
        // only value on the stack.
        il.Emit(OpCodes.Call, new Action<float>(TestMethod).Method);
        il.Emit(OpCodes.Nop);
        il.Emit(OpCodes.Ret);


        method.Invoke(null, new object[]{.5f});
    }

    public static void TestMethod(float t)
    {
        Debug.Log("It was called! " + t);
    }

}
