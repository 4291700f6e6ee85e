/*
 * Factories for arithmetic modifiers on int, long, float and double. Each wraps one operation
 * whose operand is captured when the modifier is created. The extension overloads with the same
 * names append such an operation to an existing modifier through Combine. Division by a zero
 * operand yields zero instead of dividing. The double section also turns formulas into modifiers.
 */
using GameUtilities.Math.api;
using GameUtilities.Math.Formulas.impl;
using GameUtilities.ModifierAPI.api;

namespace GameUtilities.ModifierAPI.impl
{
	public static class NumberModifiers
	{
		//int operations

		public static IModifier<int> Add(int modifier)
		{
			// Int arithmetic wraps on overflow in the default unchecked context; for example,
			// int.MaxValue plus 1 becomes int.MinValue.
			return new DelegatedModifier<int>(value => value + modifier);
		}

		public static IModifier<int> Subtract(int modifier)
		{
			return new DelegatedModifier<int>(value => value - modifier);
		}

		public static IModifier<int> Multiply(int modifier)
		{
			return new DelegatedModifier<int>(value => value * modifier);
		}

		public static IModifier<int> Divide(int modifier)
		{
			// A zero operand returns 0 instead of throwing DivideByZeroException. Integer division
			// truncates toward zero, so Divide(2) turns 7 into 3 and -7 into -3.
			return new DelegatedModifier<int>(value => modifier != 0 ? value / modifier : 0);
		}

		/// <summary>
		/// Combine adds the existing modifier first and then this operation to one composite,
		/// reusing the composite when the modifier already is one.
		/// </summary>
		public static IModifier<int> Add(this IModifier<int> modifier, int value)
		{
			return modifier.Combine(Add(value));
		}

		public static IModifier<int> Subtract(this IModifier<int> modifier, int value)
		{
			return modifier.Combine(Subtract(value));
		}

		public static IModifier<int> Multiply(this IModifier<int> modifier, int value)
		{
			return modifier.Combine(Multiply(value));
		}

		public static IModifier<int> Divide(this IModifier<int> modifier, int value)
		{
			return modifier.Combine(Divide(value));
		}

		//long operations

		public static IModifier<long> Add(long modifier)
		{
			return new DelegatedModifier<long>(value => value + modifier);
		}

		public static IModifier<long> Subtract(long modifier)
		{
			return new DelegatedModifier<long>(value => value - modifier);
		}

		public static IModifier<long> Multiply(long modifier)
		{
			return new DelegatedModifier<long>(value => value * modifier);
		}

		public static IModifier<long> Divide(long modifier)
		{
			// Same zero guard as the int version; the literal 0 converts to long.
			return new DelegatedModifier<long>(value => modifier != 0 ? value / modifier : 0);
		}

		public static IModifier<long> Add(this IModifier<long> modifier, long value)
		{
			return modifier.Combine(Add(value));
		}

		public static IModifier<long> Subtract(this IModifier<long> modifier, long value)
		{
			return modifier.Combine(Subtract(value));
		}

		public static IModifier<long> Multiply(this IModifier<long> modifier, long value)
		{
			return modifier.Combine(Multiply(value));
		}

		public static IModifier<long> Divide(this IModifier<long> modifier, long value)
		{
			return modifier.Combine(Divide(value));
		}

		//float operations

		public static IModifier<float> Add(float modifier)
		{
			return new DelegatedModifier<float>(value => value + modifier);
		}

		public static IModifier<float> Subtract(float modifier)
		{
			return new DelegatedModifier<float>(value => value - modifier);
		}

		public static IModifier<float> Multiply(float modifier)
		{
			return new DelegatedModifier<float>(value => value * modifier);
		}

		public static IModifier<float> Divide(float modifier)
		{
			// Float division by zero would give infinity or NaN instead of throwing; the guard
			// maps that case to 0. Only an exact zero is caught.
			return new DelegatedModifier<float>(value => modifier != 0 ? value / modifier : 0);
		}

		public static IModifier<float> Add(this IModifier<float> modifier, float value)
		{
			return modifier.Combine(Add(value));
		}

		public static IModifier<float> Subtract(this IModifier<float> modifier, float value)
		{
			return modifier.Combine(Subtract(value));
		}

		public static IModifier<float> Multiply(this IModifier<float> modifier, float value)
		{
			return modifier.Combine(Multiply(value));
		}

		public static IModifier<float> Divide(this IModifier<float> modifier, float value)
		{
			return modifier.Combine(Divide(value));
		}

		//double operations

		public static IModifier<double> Add(double modifier)
		{
			return new DelegatedModifier<double>(value => value + modifier);
		}

		public static IModifier<double> Subtract(double modifier)
		{
			return new DelegatedModifier<double>(value => value - modifier);
		}

		public static IModifier<double> Multiply(double modifier)
		{
			return new DelegatedModifier<double>(value => value * modifier);
		}

		public static IModifier<double> Divide(double modifier)
		{
			// For example, Divide(0.0) turns 5.0 into 0 instead of positive infinity.
			return new DelegatedModifier<double>(value => modifier != 0 ? value / modifier : 0);
		}

		public static IModifier<double> Formula(IFormula formula)
		{
			return new FormularbasedModifier(formula);
		}

		/// <summary>
		/// Unlike the other factories, this returns the concrete type. A null delegate makes
		/// FunctionFormula throw ArgumentException here, when the modifier is created.
		/// </summary>
		public static FormularbasedModifier Formula(FunctionFormula.FormulaDelegate formula)
		{
			return new FormularbasedModifier(new FunctionFormula(formula));
		}

		/// <summary>
		/// Double chaining works like the int version: the existing modifier and then the new
		/// operation go into one composite.
		/// </summary>
		public static IModifier<double> Add(this IModifier<double> modifier, double value)
		{
			return modifier.Combine(Add(value));
		}

		public static IModifier<double> Subtract(this IModifier<double> modifier, double value)
		{
			return modifier.Combine(Subtract(value));
		}

		public static IModifier<double> Multiply(this IModifier<double> modifier, double value)
		{
			return modifier.Combine(Multiply(value));
		}

		public static IModifier<double> Divide(this IModifier<double> modifier, double value)
		{
			return modifier.Combine(Divide(value));
		}
	}
}
