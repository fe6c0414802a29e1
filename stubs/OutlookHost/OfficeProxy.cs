// Stand-in plumbing for Outlook's COM objects: the add-in declares Outlook's, Office's and Word's interfaces as
// embedded interop types, which no other assembly can compile against. OfficeProxy makes, at run time, a class for
// each such interface whose members call the host object's member of the same name (property getters and setters
// as get_X and set_X), unwrapping proxies passed in and wrapping what comes back as the interface declared.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace OutlookHost
{
    public abstract class OfficeProxy
    {
        private static readonly ModuleBuilder Module = AppDomain.CurrentDomain
            .DefineDynamicAssembly(new AssemblyName("OfficeProxies"), AssemblyBuilderAccess.Run).DefineDynamicModule("OfficeProxies");
        private static readonly Dictionary<Type, Type> ProxyTypes = new Dictionary<Type, Type>();

        public object Target { get; private set; }

        /// <summary>
        /// An interface the add-in declares, e.g. "Microsoft.Office.Interop.Outlook.AppointmentItem".
        /// </summary>
        public static Type Interop(string fullName)
        {
            return typeof(ADXAddIn8x8.AddinModule).Assembly.GetType(fullName, true);
        }

        public static object Create(object target, string interfaceName)
        {
            return Create(target, Interop(interfaceName));
        }

        public static object Create(object target, Type interfaceType)
        {
            if (target == null || interfaceType.IsInstanceOfType(target))
            {
                return target;
            }
            Type proxyType;
            lock (ProxyTypes)
            {
                if (!ProxyTypes.TryGetValue(interfaceType, out proxyType))
                {
                    proxyType = Build(interfaceType);
                    ProxyTypes.Add(interfaceType, proxyType);
                }
            }
            var proxy = (OfficeProxy)Activator.CreateInstance(proxyType);
            proxy.Target = target is OfficeProxy other ? other.Target : target;
            return proxy;
        }

        protected object Invoke(string name, object[] args, Type returnType)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] is OfficeProxy proxy)
                {
                    args[i] = proxy.Target;
                }
            }
            MethodInfo method = Target.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new MissingMethodException(Target.GetType().Name, name);
            }
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = Convert(args[i], parameters[i].ParameterType);
            }
            // MethodInfo.Invoke wraps whatever the host member throws in a
            // TargetInvocationException, unlike Outlook, whose failing calls reach the add-in as
            // COMException.
            return Convert(method.Invoke(Target, args), returnType);
        }

        private static object Convert(object value, Type type)
        {
            // Type.Missing reaches the host member as null, where COM would pass it as an omitted
            // optional argument.
            if (value == System.Type.Missing)
            {
                return null;
            }
            if (value == null || type == typeof(void) || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, System.Convert.ToInt32(value));
            }
            if (type.IsInterface)
            {
                return Create(value, type);
            }
            return System.Convert.ChangeType(value, type);
        }

        private static Type Build(Type interfaceType)
        {
            TypeBuilder builder = Module.DefineType("Proxy." + interfaceType.FullName, TypeAttributes.Public | TypeAttributes.Class, typeof(OfficeProxy), new[] { interfaceType });
            MethodInfo invoke = typeof(OfficeProxy).GetMethod("Invoke", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo typeFromHandle = typeof(Type).GetMethod("GetTypeFromHandle");
            foreach (MethodInfo method in new[] { interfaceType }.Concat(interfaceType.GetInterfaces()).SelectMany(i => i.GetMethods()))
            {
                ParameterInfo[] parameters = method.GetParameters();
                MethodBuilder body = builder.DefineMethod(method.DeclaringType.FullName + "." + method.Name,
                    MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                    method.ReturnType, parameters.Select(p => p.ParameterType).ToArray());
                ILGenerator il = body.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldstr, method.Name);
                il.Emit(OpCodes.Ldc_I4, parameters.Length);
                il.Emit(OpCodes.Newarr, typeof(object));
                for (int i = 0; i < parameters.Length; i++)
                {
                    Type parameterType = parameters[i].ParameterType;
                    il.Emit(OpCodes.Dup);
                    il.Emit(OpCodes.Ldc_I4, i);
                    il.Emit(OpCodes.Ldarg, i + 1);
                    if (parameterType.IsByRef)
                    {
                        parameterType = parameterType.GetElementType();
                        // A by-ref argument is copied in by value and never written back after the
                        // call, unlike COM, where the callee's value returns through it.
                        il.Emit(OpCodes.Ldobj, parameterType);
                    }
                    if (parameterType.IsValueType)
                    {
                        il.Emit(OpCodes.Box, parameterType);
                    }
                    il.Emit(OpCodes.Stelem_Ref);
                }
                il.Emit(OpCodes.Ldtoken, method.ReturnType);
                il.Emit(OpCodes.Call, typeFromHandle);
                il.Emit(OpCodes.Call, invoke);
                if (method.ReturnType == typeof(void))
                {
                    il.Emit(OpCodes.Pop);
                }
                else
                {
                    il.Emit(method.ReturnType.IsValueType ? OpCodes.Unbox_Any : OpCodes.Castclass, method.ReturnType);
                }
                il.Emit(OpCodes.Ret);
                builder.DefineMethodOverride(body, method);
            }
            return builder.CreateType();
        }
    }
}
