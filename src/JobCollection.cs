/*
 * Raises allJobsComplete when the last added job finishes; if no jobs are ever added, it never
 * fires.
 */
using System;
using System.Collections.Generic;

public class JobCollection
{
	public event Action allJobsComplete;
	
	public List<Job> _jobList = new List<Job>();
	
	public void AddJob (Job job)
	{
		_jobList.Add(job);
		job.jobComplete += OnJobComplete;
	}
	
	void OnJobComplete (Job job)
	{
		_jobList.Remove(job);
		
		if (_jobList.Count == 0 && allJobsComplete != null) allJobsComplete();
	}
}
