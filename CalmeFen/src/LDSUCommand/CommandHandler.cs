/*
 * Contract for types that raise CommandEventHandler events carrying CommandEventArgs.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Forms;
using CalmeFen.LDSBusProject;

namespace CalmeFen.LDSUCommand
{
    interface CommandHandler
    {
        event EventHandler<CommandEventArgs> CommandEventHandler;
    }
}
