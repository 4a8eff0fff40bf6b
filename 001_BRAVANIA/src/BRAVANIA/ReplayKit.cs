/*
 * Gives a static replay recording interface where IsRecording and IsSupportReplay both report
 * false.
 */
using UnityEngine;

namespace BRAVANIA
{
	public sealed class ReplayKit  
	{
		public ReplayKit()
		{

		}

        public static void StartRecording()
        {
            
        }

		public static void StopRecording()
		{
		}

		public static bool IsRecording()
		{
			return false;
		}

        public static bool IsSupportReplay()
        {
            return false;
        }
	}
}
