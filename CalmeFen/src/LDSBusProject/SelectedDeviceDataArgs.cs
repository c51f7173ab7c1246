/*
 * Event arguments pairing a selected device byte with an EEPROMStruct value.
 */
using LDSBuslib.EEPROM;
using System;

namespace CalmeFen.LDSBusProject
{
    public class SelectedDeviceDataArgs : EventArgs
    {
        public byte SelectedDevice;
        public EEPROMStruct eeprom;
    }
}
