using System;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// IBatchProcessor on the thread pool: the items are shared out over the worker threads.
/// </summary>
public class BatchProcessor<T> : IBatchProcessor<T>
{
	public void Process(List<T> items, Action<T> action, bool waitForCompletion)
	{
		T[] batch = items.ToArray();
		if (waitForCompletion)
		{
			Parallel.ForEach(batch, action);
		}
		else
		{
			Task.Run(() => Parallel.ForEach(batch, action));
		}
	}
}
