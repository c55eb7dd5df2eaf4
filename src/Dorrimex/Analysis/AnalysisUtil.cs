/*
 * Turns a flat list of alternating keys and values into a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace Dorrimex.Analysis
{
    public static  class AnalysisUtil
    {
        public static Dictionary<string,object> ParamToDic(params object[] args)
        {
            if (args.Length % 2 != 0)
            {
                AnalysisDebug.Error("Param should be pair!");
            }

            Dictionary<string, object> ret = new Dictionary<string, object>();

            // An odd count only logs an error, and the i + 1 bound drops the unpaired last item,
            // so five arguments give two entries.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                ret.Add(args[i].ToString(), args[i + 1]);
            }

            return ret;
        }
    }
}
