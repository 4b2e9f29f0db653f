/*
 * Settings contract: reads take a key and a target Type, and writes accept an int, string or bool
 * per key.
 */
using System;

namespace BelveTro.Common
{
    public interface IConfig
    {
        object GetValue(string Key, Type Type);
        void SetValue(string Key, int Val);
        void SetValue(string Key, string Val);
        void SetValue(string Key, bool Val);

        object this[string Key, Type Type]{get;}
        object this[string Key] {set;}
    }
}
