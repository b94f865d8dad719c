/*
 * A loading step run as an ITask. It exposes a Weight, a Progress value, loading text, and an
 * error message and code.
 */
using Elravan.Common;
using System;

namespace Rambo.Initialization
{
	public interface ILoadingTask : ITask<ILoadingTask>
	{
		int Weight
		{
			get;
		}

		string ErrorMsg
		{
			get;
		}

		string ErrorCode
		{
			get;
		}

		float Progress
		{
			get;
		}

		string LoadingText
		{
			get;
		}

	}
}
