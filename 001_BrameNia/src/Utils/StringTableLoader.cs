/*
 * Reads a tab-separated text file into a DataTable of string columns named "0", "1" and so on, one
 * row per line. Every line must split into as many fields as the first, otherwise an exception is
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO; 
using System.Data; 

namespace BrameNia.Utils
{
    public class StringTableLoader
    {
        public static DataTable FromFile(string fn)
        {
            StreamReader sr = new StreamReader(new BufferedStream(new FileStream(fn, FileMode.Open, FileAccess.Read)));

            List<string[]> rows = new List<string[]>();
            
            while (!sr.EndOfStream)
            {
                rows.Add(sr.ReadLine().Split('\t'));
            }
            sr.Close();

            DataTable ret = new DataTable();
            // The first line sets the column count, so an empty file fails here.
            for (int i = 0; i < rows[0].Length; i++)
            {
                ret.Columns.Add(new DataColumn("" + i, typeof(String)));
            }

            foreach (string[] rr in rows)
            {
                // The first row passes this check too, since it set the count.
                if (rr.Length != ret.Columns.Count) throw new Exception(L._("Invalid table data in file. Row sizes are diffrent"));

                DataRow r = ret.NewRow();
                for (int i = 0; i < rr.Length; i++)
                {
                    r.SetField<string>(i, rr[i]);
                }
                ret.Rows.Add(r);
            }
            return ret;
        }
    }
}
