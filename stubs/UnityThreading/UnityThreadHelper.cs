// Stand-in for UnityThreadHelper (the UnityThreading package's main-thread dispatcher): the game's one thread is the main thread, so a dispatched action runs at once.
using System;

public static class UnityThreadHelper
{
	public class ActionDispatcher
	{
		public void Dispatch(Action action)
		{
			action();
		}
	}

	private static ActionDispatcher dispatcher = new ActionDispatcher();

	public static ActionDispatcher Dispatcher
	{
		get
		{
			return dispatcher;
		}
	}
}
