// Stand-in for NGUI's EventDelegate: a callback kept in a widget's or tween's event list (onFinished, onSubmit, onChange).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    internal EventDelegate(Callback callback)
    {
        mCallback = callback;
    }

    /// <summary>
    /// Appends the callback to the list (the project's own notes rely on repeated Adds stacking
    /// up on the same list), and returns the entry.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null) return null;
        EventDelegate entry = new EventDelegate(callback);
        list.Add(entry);
        return entry;
    }

    /// <summary>Runs every callback of the list as it stands now; callbacks added meanwhile wait for the next run.</summary>
    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate entry in list.ToArray())
        {
            if (entry != null && entry.mCallback != null) entry.mCallback();
        }
    }
}
