using System;
using System.Collections.Generic;
using System.Linq;
using BrameNia.Forming;
using BrameNia.Fonting;
using BrameNia.Scaleing;

namespace BrameNia
{
    /// <summary>
    /// Fuctions to manipulate printer items. Base class for all types. Common features shared,
    /// but most functions to use actual objects are in children classes for each type of item
    /// </summary>
    public class ItemFuncs
    {
        protected delegate void StoreHandler(String name, Byte[] data);
        /// <summary>
        /// Store to printer item - native one
        /// </summary>
        protected StoreHandler StoreBytesIntr;
        /// <summary>
        /// Get item from printer - used to actually get it
        /// </summary>
        protected delegate Byte[] GetBytesHandler(String name);
        /// <summary>
        /// Get item bytes from printer - native one
        /// </summary>
        protected GetBytesHandler GetBytesIntr;
        /// <summary>
        /// Function delete storage handler - used by derivered classes
        /// </summary>
        /// <param name="name"></param>
        protected delegate void DeleteHandler(String name);
        /// <summary>
        /// Function to delete storage item - native one
        /// </summary>
        protected DeleteHandler DeleteIntr;
        /// <summary>
        /// Function to return names of items in memory
        /// </summary>
        /// <returns></returns>
        public delegate ICollection<String> GetNamesHandler();
        /// <summary>
        /// Function to get names list - native one
        /// </summary>
        public GetNamesHandler GetNames;
        /// <summary>
        /// Get memory availble - native one
        /// </summary>
        /// <returns></returns>
        public delegate int MemoryHandler();
        /// <summary>
        /// Get memory availble - native one
        /// </summary>
        public MemoryHandler Memory;
        /// <summary>
        /// Memory cache for data that have been read from printer
        /// </summary>
        private Dictionary<String, Byte[]> cache;
        /// <summary>
        /// Communications to printed used for all native functions
        /// </summary>
        private LabelPrinterCommunication lpc;

        /// <summary>
        /// Each instance keeps its own cache, so cached data is shared only by callers using the
        /// same instance.
        /// </summary>
        public ItemFuncs(LabelPrinterCommunication lpc)
        {
            this.lpc = lpc;
            cache = new Dictionary<string, byte[]>();
        }

        /// <summary>
        /// Delete a stored item from printer
        /// </summary>
        /// <param name="name">Item name</param>
        public void Delete(String name)
        {
            // Every printer call is wrapped in BeginCommands/EndCommands, and the finally makes
            // sure EndCommands runs even when the call throws.
            lpc.BeginCommands();
            try
            {
                DeleteIntr(name);
            }
            finally
            {
                lpc.EndCommands();
            }

            // The cache is updated only after the printer call succeeds; if it throws, the cached
            // entry stays as it was.
            cache.Remove(name);
        }

        /// <summary>
        /// Store bytes to printer
        /// </summary>
        /// <param name="name">Name to store it as</param>
        /// <param name="data">Bytes to store</param>
        public void StoreBytes(String name, Byte[] data)
        {
            lpc.BeginCommands();
            try
            {
                StoreBytesIntr(name, data);
            }
            finally
            {
                lpc.EndCommands();
            }

            // Storing also refreshes the cache, so a later GetBytes returns these bytes without
            // asking the printer.
            cache[name] = data;
        }

        /// <summary>
        /// Get bytes from printer, from the cache if possible
        /// </summary>
        /// <param name="name">Item name</param>
        /// <returns>Values read</returns>
        public byte[] GetBytes(String name)
        {
            // A cached entry is returned as the same array instance, so changing its contents
            // changes what later callers get.
            if (cache.ContainsKey(name))
                return cache[name];
            lpc.BeginCommands();
            Byte[] d;
            try
            {
                d = GetBytesIntr(name);
            }
            finally
            {
                lpc.EndCommands();
            }
            // Add rather than assignment is used because the key was just checked as absent.
            cache.Add(name, d);
            return d;
        }

        /// <summary>
        /// Clear memory caches
        /// </summary>
        public void ClearCache()
        {
            cache.Clear();
        }
    }
}
