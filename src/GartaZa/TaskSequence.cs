/*
 * Runs callback steps one after another, and each step decides when it has finished. Add queues
 * TaskProcedure objects that point back to the sequence. Run links each procedure's completion to
 * the next step, gives the last one onFinish and starts the first. A step advances only when it
 * calls InvokeComplete, and Clear detaches every procedure and the finish callback.
 */
using System;
using System.Collections.Generic;

namespace GartaZa
{
    public class TaskSequence
    {
        public int Count
        {
            get { return taskList.Count; }
        }
        
        public Action onFinish;

        private List<TaskProcedure> taskList = new List<TaskProcedure>();
        private bool isCancel;
        
        public TaskSequence Add(Action<TaskProcedure> taskFunc)
        {
            var t = new TaskProcedure();
            t.taskSequence = this;
            t.onTaskFunc = taskFunc;
            taskList.Add(t);
            return this;
        }

        /// <summary>
        /// When result is false nothing is queued, but the sequence is still returned so chained
        /// Add calls continue.
        /// </summary>
        public TaskSequence Add(bool result, Action<TaskProcedure> trueTaskFunc)
        {
            if (result == false)
                return this;
            return Add(trueTaskFunc);
        }
        /// <summary>
        /// 按顺序执行
        /// </summary>
        public TaskSequence Run()
        {
            if (isCancel)
                return null;
            
            // With steps A, B and C, A's completion starts B, B's starts C, and C's completion
            // invokes onFinish as it was when Run was called. Later changes to onFinish are not
            // seen.
            for (var i = 0; i < taskList.Count - 1; i++)
            {
                var curIndex = i;
                var nextIndex = curIndex + 1;
                taskList[curIndex].onComplete = () =>
                {
                    taskList[nextIndex].onTaskFunc.Invoke(taskList[nextIndex]);
                };
            }

            // An empty sequence starts nothing and never calls onFinish.
            if (taskList.Count > 0)
            {
                taskList[^1].onComplete = onFinish;
                taskList[0].onTaskFunc.Invoke(taskList[0]);
            }

            return this;
        }

        public TaskSequence Clear()
        {
            onFinish = null;
            if (taskList != null)
            {
                foreach (var task in taskList)
                {
                    task?.Dispose();
                }
                taskList.Clear();
            }
            else
                taskList = new List<TaskProcedure>();
            
            return this;
        }
    }

    /// <summary>
    /// 顺序过程（具体过程）
    /// </summary>
    public class TaskProcedure
    {
        public TaskSequence taskSequence;
        public Action<TaskProcedure> onTaskFunc;
        public Action onComplete;

        public void InvokeComplete()
        {
            onComplete?.Invoke();
        }

        public void Dispose()
        {
            taskSequence = null;
            onTaskFunc = null;
            onComplete = null;
        }
    }
    
}
