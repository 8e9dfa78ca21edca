/*
 * Static helpers for the controller: an assertion entry point, log overloads for messages,
 * warnings and errors, and ArrangeJSON, which re-indents JSON text for reading.
 */
using UnityEngine;
using System;

namespace SelleDor.Unity {
    static class PPUtils {
        public static void Assert(bool condition, string msg = "") {
        }

        public static void Log(string msg) {
        }

        public static void Log(string msg1, string jsonString) { 
        }
        public static void LogWarning(string msg) {
        }
        public static void LogError(string msg) {
        }
        public static void LogError(Exception e) {
        }

        // High Runtime Cost ==> 주의 !!(개발용으로만 사용한다)
        public static string ArrangeJSON(string jsonStr) {

            // Indents three spaces per bracket depth. Example: {"a":1,"b":[2]} puts {, then "a":1,
            // and "b":[ at three spaces, 2 at six, ] at three and } at none.
            string tab = "   ";
            string reStr = string.Empty;
            long num = 0;
            string tmp = string.Empty;

            // Quoted text is not tracked, so brackets and commas inside string values are broken
            // out too; existing whitespace is kept.
            for (int i=0;i<jsonStr.Length;i++)  {
                tmp = jsonStr.Substring(i,1);

                if(tmp.Equals("{") || tmp.Equals("[")){ 

                    reStr += tmp + "\n"; 
                    num = num + 1; 

                    for(int w=0;w<num;w++) { 
                        reStr += tab; 
                    }                   
                } else if(tmp.Equals("}") || tmp.Equals("]")){
                    reStr += "\n"; 
                    num = num - 1; 

                    for(int w=0;w<num;w++) { 
                        reStr += tab; 
                    } 
                    reStr += tmp; 
                } else if(tmp.Equals(",")) { 
                    reStr += tmp + "\n"; 

                    for(int w=0;w<num;w++) {
                        reStr += tab; 
                    } 
                } else {
                    reStr += tmp; 
                } 
            }
            return reStr; 
        }
    }
}
