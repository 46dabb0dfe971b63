/*
 * Runs a coroutine on JobManager's object and raises jobComplete when it ends; make starts it at
 * once, so subscribe right after the call.
 */
using System;
using System.Collections;

public class Job
{
	public event Action<Job> jobComplete;
	
	public static Job make (IEnumerator coroutine)
	{
		Job job = new Job();
		JobManager.instance.StartCoroutine(job.DoWork(coroutine));
		return job;
	}
	
	IEnumerator DoWork (IEnumerator coroutine)
	{
		yield return JobManager.instance.StartCoroutine(coroutine);
		
		if (jobComplete != null) jobComplete(this);
	}
}
