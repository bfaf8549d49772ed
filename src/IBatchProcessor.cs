using System;
using System.Collections.Generic;

/// <summary>
/// Runs one action on every item of a list, possibly on several threads.
/// </summary>
public interface IBatchProcessor<T>
{
	void Process(List<T> items, Action<T> action, bool waitForCompletion);
}
