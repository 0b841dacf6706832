/*
 * At Start, turns the referenced object on only if the device reports at least 4 processors and 2
 * * 1024 = 2048 MB of system memory; otherwise it is left as it is.
 */
using UnityEngine;

namespace Cymefen.Top.Global.SayolloControl
{
	public class DevicesRestrictor : MonoBehaviour
	{
		const int ProcessorsCountMinimum = 4;
		const int SystemMemorySizeMinimum = 2 * 1024;
		
		[SerializeField]
		private GameObject sayollo;

		void Start()
		{
			if (SystemInfo.systemMemorySize >= SystemMemorySizeMinimum && SystemInfo.processorCount >= ProcessorsCountMinimum)
			{
				sayollo.SetActive(true);
			}
		}
	}
}
