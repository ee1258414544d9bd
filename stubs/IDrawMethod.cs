// Stand-in for the host program's plug-in contract: the host, which loads draw methods through
// this interface, is not part of this project.
using System;
using System.Collections.Generic;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[] name, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod();
    }
}
