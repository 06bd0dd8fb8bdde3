using System;
using System.Reflection;
using GameCore;
using core.script.function;

namespace core.script
{
    /// <summary>
    /// The script parser of the game core: knows every function class of core.script.function,
    /// by the Name of its DocumentAttribute or else by its class name, and every enum of the game
    /// by its type name (for Enum.Member in scripts).
    /// </summary>
    public class SkillScriptParser : ScriptParser
    {
        public SkillScriptParser(CCore core)
        {
            Core = core;

            Assembly assembly = typeof(SkillScriptParser).Assembly;
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsEnum)
                {
                    RegisterEnum(type);
                    continue;
                }

                if (type.Namespace != typeof(IFunction).Namespace || type.IsAbstract || type.IsNested
                    || !typeof(IFunction).IsAssignableFrom(type))
                {
                    continue;
                }

                Type functionType = type;
                if (type.IsGenericTypeDefinition)
                {
                    // Current<T> reads any element; GetEnum<E> is made by the parser for Enum.Member.
                    if (type != typeof(Current<>))
                    {
                        continue;
                    }
                    functionType = typeof(Current<object>);
                }

                // Wrappers built around other objects (Functor, LambdaFunction, MethodWrapper,
                // ConstructorWrapper) take constructor arguments and cannot be created by name.
                if (functionType.GetConstructor(Type.EmptyTypes) == null || HasArgumentConstructor(functionType))
                {
                    continue;
                }

                string name = functionType.Name;
                if (functionType.IsGenericType)
                {
                    name = name.Substring(0, name.IndexOf('`'));
                }
                DocumentAttribute doc = Attribute.GetCustomAttribute(type, typeof(DocumentAttribute)) as DocumentAttribute;
                if (doc != null && !string.IsNullOrEmpty(doc.Name))
                {
                    name = doc.Name;
                }

                RegisterFunction(name, functionType);
            }
        }

        public CCore Core { get; private set; }

        static bool HasArgumentConstructor(Type type)
        {
            foreach (ConstructorInfo ctor in type.GetConstructors())
            {
                if (ctor.GetParameters().Length > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
