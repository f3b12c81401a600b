/*
 * Lets a control run New, Edit or Delete, report which actions it supports, and signal flag
 * changes.
 */
using System;


namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public enum ContextAction { New, Edit, Delete };

    public interface IContextControl
    {
        void Execute(ContextAction action);

        bool SupportsAction(ContextAction action);

        event EventHandler FlagsChanged;
    }
}
