/*
 * Swaps two variables of any type in place through ref parameters and a temporary.
 */
namespace GameUtilities.Common.impl
{
	public static class VariableSwitch
	{
		public static void SwitchVariables<T>(ref T variableA, ref T variableB)
		{
			T temp = variableA;
			variableA = variableB;
			variableB = temp;
		}
	}
}
