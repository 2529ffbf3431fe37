/*
 * Base for tasks that subclasses end with CompleteTask or FailTask. Each raises its own event and
 * then clears both, so later calls notify no one.
 */
using System;

public class Task
{
    public Task()
    {

    }

    public event Action COMPLETED;
    public event Action FAILED;

    protected void CompleteTask()
    {
        if (COMPLETED != null) COMPLETED();

        COMPLETED = null;
        FAILED = null;
    }

    protected void FailTask()
    {
        if (FAILED != null) FAILED();

        COMPLETED = null;
        FAILED = null;
    }
}
