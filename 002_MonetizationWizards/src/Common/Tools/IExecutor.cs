using System;

namespace Common.Tools
{
    public interface IExecutor
    {
        /// <summary>
        /// Runs the action on the UI thread.
        /// </summary>
        void Execute(Action action);
    }
}
