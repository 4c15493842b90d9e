/*
 * Declares six EventArgs subclasses that add no data, so a handler learns only that its event
 * fired.
 */
using System;

namespace ralsaRo
{
    //Global.cs 中 delegate 所用的事件參數 , 目前沒有成員被讀取
    public class DataAvailableEventArgs : EventArgs { }

    public class ExtractionProgressEventArgs : EventArgs { }

    public class MissingVolumeEventArgs : EventArgs { }

    public class NewFileEventArgs : EventArgs { }

    public class NewVolumeEventArgs : EventArgs { }

    public class PasswordRequiredEventArgs : EventArgs { }
}
