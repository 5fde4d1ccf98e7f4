using System;
using System.Threading.Tasks;

namespace IxvoNo.Internal
{
    /// <summary>
    /// 扩展 TaskStatus 枚举的方法集合
    /// </summary>
    public static class TaskStatusExtensions
    {
        /// <summary>
        /// 返回该 TaskStatus 枚举值是否已执行
        /// </summary>
        /// <param name="This">要检查的 TaskStatus 枚举值</param>
        /// <returns>如果该 TaskStatus 枚举值已执行，则为 true；否则为 false</returns>
        public static Boolean IsStarted(this TaskStatus This)
        {
            // Any status other than Created counts as started, including WaitingForActivation and
            // WaitingToRun.
            return This != TaskStatus.Created;
        }

        /// <summary>
        /// 返回该 TaskStatus 枚举值是否未执行
        /// </summary>
        /// <param name="This">要检查的 TaskStatus 枚举值</param>
        /// <returns>如果该 TaskStatus 枚举值未执行，则为 true；否则为 false</returns>
        public static Boolean IsNotStarted(this TaskStatus This)
        {
            return !This.IsStarted();
        }

        /// <summary>
        /// 返回该 TaskStatus 枚举值是否代表执行完成，无论成功还是失败
        /// </summary>
        /// <param name="This">要检查的 TaskStatus 枚举值</param>
        /// <returns>如果该 TaskStatus 枚举值代表执行完成，则为 true；否则为 false</returns>
        public static Boolean IsCompleted(this TaskStatus This)
        {
            // The three terminal states; this matches Task.IsCompleted.
            return This == TaskStatus.Canceled || This == TaskStatus.Faulted || This == TaskStatus.RanToCompletion;
        }

        /// <summary>
        /// Task.WaitAll 成功返回时，任务所处的状态，即返回该 TaskStatus 枚举值是否代表成功执行完成
        /// </summary>
        /// <param name="This">要检查的 TaskStatus 枚举值</param>
        /// <returns>如果该 TaskStatus 枚举值代表成功执行完成，则为 true；否则为 false</returns>
        public static Boolean IsSuccessfullyCompleted(this TaskStatus This)
        {
            return This == TaskStatus.RanToCompletion;
        }

        /// <summary>
        /// 返回该 TaskStatus 枚举值是否代表引发异常
        /// </summary>
        /// <param name="This">要检查的 TaskStatus 枚举值</param>
        /// <returns>如果该 TaskStatus 枚举值代表引发异常，则为 true；否则为 false</returns>
        public static Boolean IsFaulted(this TaskStatus This)
        {
            return This == TaskStatus.Faulted;
        }

        /// <summary>
        /// 返回该 TaskStatus 枚举值是否代表被取消
        /// </summary>
        /// <param name="This">要检查的 TaskStatus 枚举值</param>
        /// <returns>如果该 TaskStatus 枚举值代表被取消，则为 true；否则为 false</returns>
        public static Boolean IsCanceled(this TaskStatus This)
        {
            return This == TaskStatus.Canceled;
        }

        /// <summary>
        /// 返回该 TaskStatus 枚举值是否未代表执行完成，无论成功还是失败
        /// </summary>
        /// <param name="This">要检查的 TaskStatus 枚举值</param>
        /// <returns>如果该 TaskStatus 枚举值未代表执行完成，则为 true；否则为 false</returns>
        public static Boolean IsNotCompleted(this TaskStatus This)
        {
            return !This.IsCompleted();
        }
    }
}
