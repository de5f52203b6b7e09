/*
 * Attribute holding one settable text label, supplied through its constructor.
 */
using System;

namespace Jalsano.Framework.Utils
{
    public class HumanReadable : Attribute
    {
        public HumanReadable(String name)
        {
            this.Name = name;
        }

        public String Name { get; set; }
    }
}
