/*
 * Hands out a log4net logger named after whichever method reads Log, found by walking the call
 * stack, and keeps it in a shared static field.
 */
using System;
namespace TorveRex.Bizlogic
{
	/// <summary>
	/// 它含有对外经常使用的静态方法
	/// </summary>
	public class Golobal
	{
        private static string LastMethodName = "";
        private static log4net.ILog log = null;
        public static log4net.ILog Log
        {
            get
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();

                // Frame 0 is this getter, so frame 1 is the method that read Log.
                System.Reflection.MethodBase method = st.GetFrame(1).GetMethod();

                Type reflectedType = method.DeclaringType;

                // For a method Run declared in class A.B, the logger name is A.B@Run.
                string fullName = reflectedType.FullName + "@" + method.Name;

                if (LastMethodName != fullName)//只有每次调用方法不相同的时候才重新创建 

                {

                    log = log4net.LogManager.GetLogger(fullName);

                }

                return log;

            }

        }
	}

}
