using System;
using System.Collections.Generic;

namespace BrameNia
{
    /// <summary>
    /// We allow a number of print requests at once. Each of these are
    /// taken from one of these objects
    /// </summary>
    public class PrintRequest
    {
        /// <summary>
        /// Number of sets to print
        /// </summary>
        public int NumSets {get;set;}
        /// <summary>
        /// While printing each set - number of the same to print adjacent to each other
        /// </summary>
        public int NumSame {get;set;}
        /// <summary>
        /// The prvaps to use
        /// </summary>
        public Dictionary<String, String> Prvaps { get; set; }

        /// <summary>
        /// Just setup with default values
        /// </summary>
        public PrintRequest()
        {
            // Defaults print one set of one label with no variables; Print only sends variables
            // when the dictionary is not empty.
            NumSame = NumSets = 1;
            Prvaps = new Dictionary<string, string>();
        }
    }
}
