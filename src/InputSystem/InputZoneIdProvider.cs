/*
 * Hands out sequential zone ids from a static counter: 0, 1, 2 and so on.
 */
namespace UIManager.InputSystem
{
	public class InputZoneIdProvider 
	{
		public static int GetNextInputZoneId()
		{
			return _id++;
		}

		private static int _id = 0;
	}
}
