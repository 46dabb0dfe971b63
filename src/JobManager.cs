/*
 * A lazily created object on which Job runs its coroutines.
 */
using UnityEngine;

public class JobManager : MonoBehaviour
{
	private static JobManager _instance;
	
	public static JobManager instance
	{
		get
		{
			if (_instance == null) _instance = new GameObject("JobManager").AddComponent<JobManager>();
			return _instance;
		}
	}
}
