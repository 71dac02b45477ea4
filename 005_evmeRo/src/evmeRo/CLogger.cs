/*
 * Static wrappers that pass debug, error and trace messages to one NLog logger, named after this
 * class.
 */
using NLog;

namespace evmeRo {
    public class CLogger {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public CLogger() {
        }

        public static void debug(string msg) {
            logger.Debug(msg);
        }

        public static void error(string msg) {
            logger.Error(msg);
        }

        public static void trace(string msg) {
            logger.Trace(msg);
        }
    }
}
