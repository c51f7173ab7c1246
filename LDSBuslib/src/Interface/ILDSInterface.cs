/*
 * Defines a bus link that offers Open by a port name, Run and Exit, and passes received bytes and
 * breaks to handlers through its events or register methods.
 */
using System;

namespace LDSBuslib.Interface
{
    public enum PowerOptions_e {PortPower, ExternalPower};

    public delegate void BreakHandler();
    public delegate T[] DataHandler<T>(T d);  // this Codes each data byte
    public delegate void InterfaceError();

    public interface ILDSInterface
    {
        event DataHandler<byte> DataReceiveHandler;
        event BreakHandler BreakReceiveHandler;

        bool Open(String comm);
        void Run();
        void Exit();
        void RegisterDataEventHandler(DataHandler<byte> eventHandler);
        void RegisterBreakEventHandler(BreakHandler eventHandler);

    }
}
