// Stand-in for the UnityScript runtime: Boo.Lang.Runtime.RuntimeServices (late-bound member access,
// calls and operators) and UnityScript.Lang (UnityRuntimeServices, UnityBuiltins, Array), with the
// overloads that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance;

		static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte || o is decimal;

		/// <summary>Engine objects that were destroyed count as null; numbers compare by value.</summary>
		static bool IsNull(object o) => o == null || (o is UnityEngine.Object u && u == null);

		public static bool EqualityOperator(object a, object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		public static bool ToBool(object o) => o is bool b ? b : IsNumber(o) ? Convert.ToDouble(o) != 0 : !IsNull(o);
		public static float UnboxSingle(object o) => Convert.ToSingle(o);
		public static int UnboxInt32(object o) => (int)Convert.ToDouble(o);

		/// <summary>Converts numbers and bools to the target type; other values pass as they are.</summary>
		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsPrimitive && value is IConvertible) return Convert.ChangeType(value, type);
			return value;
		}

		public static object GetProperty(object target, string name)
		{
			Type t = target.GetType();
			if (target is System.Array a && name == "length") return a.Length;
			if (t.GetProperty(name, Flags) is PropertyInfo p) return p.GetValue(target);
			if (t.GetField(name, Flags) is FieldInfo f) return f.GetValue(target);
			throw new MissingMemberException(t.Name, name);
		}

		/// <summary>Sets a field or property; on a boxed struct the box itself changes.</summary>
		public static object SetProperty(object target, string name, object value)
		{
			Type t = target.GetType();
			if (t.GetProperty(name, Flags) is PropertyInfo p && p.CanWrite) p.SetValue(target, Coerce(value, p.PropertyType));
			else if (t.GetField(name, Flags) is FieldInfo f) f.SetValue(target, Coerce(value, f.FieldType));
			else throw new MissingMemberException(t.Name, name);
			return value;
		}

		/// <summary>Calls the public method whose parameters fit the arguments, converting numbers.</summary>
		public static object Invoke(object target, string name, object[] args)
		{
			foreach (var m in target.GetType().GetMethods(Flags).Where(m => m.Name == name && m.GetParameters().Length == args.Length))
			{
				var ps = m.GetParameters();
				bool fits = true;
				for (int i = 0; i < ps.Length && fits; i++)
					fits = args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]) || (IsNumber(args[i]) && ps[i].ParameterType.IsPrimitive);
				if (fits) return m.Invoke(target, args.Select((a, i) => Coerce(a, ps[i].ParameterType)).ToArray());
			}
			throw new MissingMethodException(target.GetType().Name, name);
		}

		/// <summary>Arithmetic and comparisons on mixed numbers: the result takes the wider of the two types.</summary>
		public static object InvokeBinaryOperator(string op, object a, object b)
		{
			double x = Convert.ToDouble(a), y = Convert.ToDouble(b);
			switch (op)
			{
				case "op_LessThan": return x < y;
				case "op_GreaterThan": return x > y;
			}
			bool integral = !(a is float || a is double || b is float || b is double);
			double r = op == "op_Addition" ? x + y : op == "op_Subtraction" ? x - y : op == "op_Multiply" ? x * y
				: op == "op_Division" ? (integral ? Math.Truncate(x / y) : x / y) : throw new MissingMethodException(op);
			if (integral) return (int)r;
			return a is double || b is double ? (object)r : (float)r;
		}

		public static string op_Addition(string a, string b) => a + b;
		public static string op_Addition(string a, object b) => a + b;
		public static string op_Addition(object a, string b) => a + b;

		/// <summary>target.name[index]</summary>
		public static object GetSlice(object target, string name, object[] args)
		{
			object list = GetProperty(target, name);
			int i = Convert.ToInt32(args[0]);
			return list is IList l ? l[i] : Invoke(list, "get_Item", new object[] { i });
		}

		/// <summary>target.name[index] = value, with args { index, value }.</summary>
		public static object SetSlice(object target, string name, object[] args)
		{
			object list = GetProperty(target, name);
			int i = Convert.ToInt32(args[0]);
			if (list is IList l) l[i] = args[1];
			else Invoke(list, "set_Item", new object[] { i, args[1] });
			return args[1];
		}
	}
}

namespace UnityScript.Lang
{
	using Boo.Lang.Runtime;

	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name) => RuntimeServices.GetProperty(target, name);

		/// <summary>A late-bound call; an IEnumerator result starts as a coroutine when the target is a script.</summary>
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			object result = RuntimeServices.Invoke(target, name, args);
			if (result is IEnumerator e && scriptBaseType.IsInstanceOfType(target))
				return ((UnityEngine.MonoBehaviour)target).StartCoroutine(e);
			return result;
		}

		public abstract class ValueTypeChange
		{
			internal abstract bool IsValueType { get; }
			internal abstract void Apply();
		}

		/// <summary>Writes a changed struct back to the member it was read from.</summary>
		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly object target, value;
			readonly string member;
			public MemberValueTypeChange(object target, string member, object value) { this.target = target; this.member = member; this.value = value; }
			internal override bool IsValueType => value is ValueType;
			internal override void Apply() => RuntimeServices.SetProperty(target, member, value);
		}

		/// <summary>Writes each changed struct back, up the chain, until a value is no struct.</summary>
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (var c in changes)
			{
				if (!c.IsValueType) return;
				c.Apply();
			}
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string s) => int.Parse(s);
		public static int parseInt(int i) => i;
	}

	/// <summary>The UnityScript dynamic array.</summary>
	public class Array
	{
		readonly List<object> items = new List<object>();
		public void Add(object value) => items.Add(value);
		public int length => items.Count;
		public object this[int i] { get => items[i]; set => items[i] = value; }
	}
}
