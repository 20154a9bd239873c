/*
 * Callback that receives the exception when a background task fails.
 */
using System;

namespace MyLib.Prototypes.Background
{
    public delegate void FailedHandler(Exception e);
}
