/*
 * Reads a BME680 sensor through a bus driver and passes the raw readings to the native BSEC
 * library, which adds derived air-quality values. The constructor builds the driver, initialises
 * the library and subscribes nine virtual outputs at one shared rate, and it must run before
 * TriggerMeasurement is called. Each TriggerMeasurement asks the library whether a step is due at
 * the current time. Only when the answer is OK does it read the sensor, send five timestamped
 * inputs back and copy selected outputs into a BME680DisplayResults value. The private wrappers
 * copy managed arrays into blocks from AllocHGlobal, call the native entry point, rebuild result
 * arrays from what it wrote and free each block they allocated.
 */
namespace CalmeFen.TestUtilis.AQS
{
    using System.Runtime.InteropServices;
    public class IOT_Bme680
    {
        /// <summary>
        /// Set once by the constructor and used by TriggerMeasurement for every hardware read.
        /// </summary>
        private Bme680Driver.Bme680 bme680 = null;

        #region dllprompt
        /// <summary>
        /// Every import binds to the same native library with stdcall. The library is loaded on the
        /// first call to any of them, so a missing DLL shows up as an exception at that call, not
        /// when the class loads.
        /// </summary>
        [DllImport("BSECLibrary64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Bme680Driver.bsec_library_return_t bsec_init();

        [DllImport("BSECLibrary64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static unsafe extern Bme680Driver.bsec_library_return_t bsec_get_version(Bme680Driver.bsec_version_t* bsec_version_p);

        /// <summary>
        /// The last argument is in/out: the wrapper sets it to the capacity of the settings block
        /// before the call and then reads back the number of entries written.
        /// </summary>
        [DllImport("BSECLibrary64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static unsafe extern Bme680Driver.bsec_library_return_t bsec_update_subscription(System.IntPtr requested_virtual_sensors_ptr, byte n_requested_virtual_sensors, System.IntPtr required_sensor_settings_ptr, byte* n_required_sensor_settings);

        /// <summary>
        /// n_outputs works the same way as in the subscription call, and sbyte caps both counts at
        /// 127.
        /// </summary>
        [DllImport("BSECLibrary64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static unsafe extern Bme680Driver.bsec_library_return_t bsec_do_steps(System.IntPtr inputs_ptr, sbyte n_inputs, System.IntPtr outputs_ptr, sbyte* n_outputs);

        [DllImport("BSECLibrary64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Bme680Driver.bsec_library_return_t bsec_reset_output(byte sensor_id);

        [DllImport("BSECLibrary64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static extern Bme680Driver.bsec_library_return_t bsec_set_configuration(System.IntPtr serialized_settings, uint n_serialized_settings, System.IntPtr work_buffer, uint n_work_buffer_size);

        /// <summary>
        /// Takes raw byte pointers, so a caller must pin its arrays, for example with fixed, for
        /// the whole call.
        /// </summary>
        [DllImport("BSECLibrary64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static unsafe extern Bme680Driver.bsec_library_return_t bsec_set_state(byte* serialized_state, uint n_serialized_state, byte* work_buffer, uint n_work_buffer_size);

        [DllImport("BSECLibrary64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static unsafe extern Bme680Driver.bsec_library_return_t bsec_get_configuration(byte config_id, byte* serialized_settings, uint n_serialized_settings_max, byte* work_buffer, uint n_work_buffer, uint* n_serialized_settings);

        /// <summary>
        /// The library writes the length of the serialized state through the uint pointer.
        /// </summary>
        [DllImport("BSECLibrary64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static unsafe extern Bme680Driver.bsec_library_return_t bsec_get_state(byte state_set_id, System.IntPtr serialized_state, uint n_serialized_state_max, System.IntPtr work_buffer, uint n_work_buffer, uint* n_serialized_state);

        [DllImport("BSECLibrary64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private static unsafe extern Bme680Driver.bsec_library_return_t bsec_sensor_control(long time_stamp, Bme680Driver.bsec_bme_settings_t* sensor_settings);
        #endregion

        /// <summary>
        /// Order matters: bsec_init runs before the version read and the subscription. The status
        /// codes returned here are discarded, so construction completes even if the library rejects
        /// a call.
        /// </summary>
        public IOT_Bme680(LDSBuslib.Interface.LDSBusInterface ldsInterface, byte id)
        {
            // The bus interface and id go straight to the driver, and all hardware I/O in this
            // class goes through it.
            bme680 = new Bme680Driver.Bme680(ldsInterface, id, 118);

            #region BSEClibInit
            //lib init - BSEC
            bsec_init();

            Bme680Driver.bsec_version_t bsec_version;
            bsec_read_version(out bsec_version);

            // The count passed with this array must equal its length, because the library reads
            // exactly that many entries from the copied block.
            Bme680Driver.bsec_sensor_configuration_t[] requested_virtual_sensor = new Bme680Driver.bsec_sensor_configuration_t[9];
            byte n_requested_virtual_sensors = 9;
            // Sensor ids are cast to sbyte to fit the struct field. Every entry below uses the
            // same sample_rate.
            requested_virtual_sensor[0].sensor_id = (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_IAQ;
            requested_virtual_sensor[0].sample_rate = 0.33333f;
            requested_virtual_sensor[1].sensor_id = (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_RAW_TEMPERATURE;
            requested_virtual_sensor[1].sample_rate = 0.33333f;
            requested_virtual_sensor[2].sensor_id = (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_RAW_PRESSURE;
            requested_virtual_sensor[2].sample_rate = 0.33333f;
            requested_virtual_sensor[3].sensor_id = (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_SENSOR_HEAT_COMPENSATED_TEMPERATURE;
            requested_virtual_sensor[3].sample_rate = 0.33333f;
            requested_virtual_sensor[4].sensor_id = (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_SENSOR_HEAT_COMPENSATED_HUMIDITY;
            requested_virtual_sensor[4].sample_rate = 0.33333f;
            requested_virtual_sensor[5].sensor_id = (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_STABILIZATION_STATUS;
            requested_virtual_sensor[5].sample_rate = 0.33333f;
            requested_virtual_sensor[6].sensor_id = (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_CO2_EQUIVALENT;
            requested_virtual_sensor[6].sample_rate = 0.33333f;
            requested_virtual_sensor[7].sensor_id = (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_BREATH_VOC_EQUIVALENT;
            requested_virtual_sensor[7].sample_rate = 0.33333f;
            requested_virtual_sensor[8].sensor_id = (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_RUN_IN_STATUS;
            requested_virtual_sensor[8].sample_rate = 0.33333f;
            // This is only a capacity of eight. The wrapper replaces the array with one sized to
            // the count the library reports, so it can come back shorter.
            Bme680Driver.bsec_sensor_configuration_t[] required_sensor_settings_p = new Bme680Driver.bsec_sensor_configuration_t[8];
            byte n_required_sensor_settings_p = 8;
            bsec_update_subscription_wrapper(requested_virtual_sensor, n_requested_virtual_sensors, ref required_sensor_settings_p, n_required_sensor_settings_p);
            #endregion
        }

        /// <summary>
        /// BME680DisplayResults is a struct, so every field reads 0 unless it is assigned. If the
        /// sensor-control call is not OK, or the hardware read fails, the report comes back all
        /// zeros.
        /// </summary>
        public unsafe BME680DisplayResults TriggerMeasurement()
        {
            BME680DisplayResults report = new BME680DisplayResults();
            Bme680Driver.bsec_bme_settings_t sensor_settings;

            long time_ms;

            //BSEC library call
            System.DateTimeOffset sysTime = System.DateTimeOffset.Now;
            time_ms = sysTime.ToUnixTimeMilliseconds();

            // Milliseconds since the Unix epoch are multiplied by one million to give nanoseconds;
            // for example, 2 ms becomes 2,000,000. The same value is used for the control call and
            // for every input time_stamp.
            time_ms *= 1000000;
            System.Console.WriteLine("Time Now:" + time_ms.ToString());
            // Only the status decides whether the hardware is read below. Of the returned
            // settings, only next_call is used, and only for logging.
            Bme680Driver.bsec_library_return_t bsec_return = bsec_sensor_control_wrapper(time_ms, out sensor_settings);

            System.Console.WriteLine("Next Call:" + sensor_settings.next_call.ToString());
            System.Console.WriteLine(bsec_return.ToString());



            // Read the values if the sensor is ready to take measurements
            if (bsec_return == Bme680Driver.bsec_library_return_t.BSEC_OK)
            {
                Bme680Driver.Bme680ReadResult readRes = new Bme680Driver.Bme680ReadResult();
                //Read the Results from the sensor
                if (bme680.PerformMeasurementBME680(out readRes) == Bme680Driver.Bme680Result.Success)
                {
                    report.Temperature = readRes.Temperature;
                    report.Humidity = readRes.Humidity;
                    // The report gets the reading divided by 100, while input 3 below is sent the
                    // undivided reading.
                    report.Pressure = readRes.Pressure / 100;
                    report.GasResistance = readRes.GasResistance;

                    //BSEC Complex Calculation using readings results
                    Bme680Driver.bsec_input_t[] bsec_inputs = new Bme680Driver.bsec_input_t[5];
                    sbyte num_bsec_inputs = 5;

                    // 19 is only the output capacity. The wrapper replaces bsec_outputs with an
                    // array of exactly the count the library reports, so the loop below covers
                    // only entries it actually wrote.
                    Bme680Driver.bsec_output_t[] bsec_outputs = new Bme680Driver.bsec_output_t[19];
                    sbyte num_bsec_outputs = 19;

                    bsec_inputs[0].sensor_id = (sbyte)Bme680Driver.bsec_physical_sensor_t.BSEC_INPUT_GASRESISTOR;
                    bsec_inputs[0].signal_dimensions = 1;
                    bsec_inputs[0].signal = (float)readRes.GasResistance;
                    bsec_inputs[0].time_stamp = time_ms;

                    bsec_inputs[1].sensor_id = (sbyte)Bme680Driver.bsec_physical_sensor_t.BSEC_INPUT_TEMPERATURE;
                    bsec_inputs[1].signal_dimensions = 1;
                    bsec_inputs[1].signal = (float)readRes.Temperature;
                    bsec_inputs[1].time_stamp = time_ms;

                    bsec_inputs[2].sensor_id = (sbyte)Bme680Driver.bsec_physical_sensor_t.BSEC_INPUT_HUMIDITY;
                    bsec_inputs[2].signal_dimensions = 1;
                    bsec_inputs[2].signal = (float)readRes.Humidity;
                    bsec_inputs[2].time_stamp = time_ms;

                    bsec_inputs[3].sensor_id = (sbyte)Bme680Driver.bsec_physical_sensor_t.BSEC_INPUT_PRESSURE;
                    bsec_inputs[3].signal_dimensions = 1;
                    bsec_inputs[3].signal = (float)readRes.Pressure;
                    bsec_inputs[3].time_stamp = time_ms;

                    bsec_inputs[4].sensor_id = (sbyte)Bme680Driver.bsec_physical_sensor_t.BSEC_INPUT_HEATSOURCE;
                    bsec_inputs[4].signal_dimensions = 1;
                    // The heat-source input is always sent as 0, whatever the reading.
                    bsec_inputs[4].signal = 0;
                    bsec_inputs[4].time_stamp = time_ms;

                    Bme680Driver.bsec_library_return_t bsec_do_step_report = bsec_do_steps_wrapper(bsec_inputs, num_bsec_inputs, ref bsec_outputs, num_bsec_outputs);
                    // If the step is not OK, the raw fields set above are kept but the
                    // library-derived fields stay 0.
                    if (bsec_do_step_report == Bme680Driver.bsec_library_return_t.BSEC_OK && bsec_outputs.Length > 0)
                    {
                        for (int opt_num = 0; opt_num < bsec_outputs.Length; opt_num++)
                        {
                            // Only five output ids are copied. Raw temperature, raw pressure,
                            // stabilization status and run-in status fall to default and are
                            // dropped. If an id appears twice, the later entry overwrites the
                            // earlier one.
                            switch (bsec_outputs[opt_num].sensor_id)
                            {
                                case (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_IAQ:
                                    report.IAQ = bsec_outputs[opt_num].signal;
                                    // Accuracy is taken only from the IAQ output, not from the
                                    // other outputs.
                                    report.Accuracy = bsec_outputs[opt_num].accuracy;
                                    break;
                                case (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_CO2_EQUIVALENT:
                                    report.CO2 = bsec_outputs[opt_num].signal;
                                    break;
                                case (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_SENSOR_HEAT_COMPENSATED_TEMPERATURE:
                                    report.Compensated_Temperature = bsec_outputs[opt_num].signal;
                                    break;
                                case (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_SENSOR_HEAT_COMPENSATED_HUMIDITY:
                                    report.Compensated_Humidity = bsec_outputs[opt_num].signal;
                                    break;
                                case (sbyte)Bme680Driver.bsec_virtual_sensor_t.BSEC_OUTPUT_BREATH_VOC_EQUIVALENT:
                                    report.bVOC = bsec_outputs[opt_num].signal;
                                    break;
                                default:
                                    break;
                            }

                        }

                    }

                }
            }
            return report;
        }

        #region APIWrappers

        /// <summary>
        /// Passes the address of a stack local, which needs no pinning, and then copies it into the
        /// out parameter.
        /// </summary>
        private static unsafe Bme680Driver.bsec_library_return_t bsec_read_version(out Bme680Driver.bsec_version_t bsec_version)
        {
            Bme680Driver.bsec_version_t version;
            Bme680Driver.bsec_library_return_t retVal = bsec_get_version(&version);
            bsec_version = version;
            return retVal;
        }

        /// <summary>
        /// Copies both buffers to unmanaged memory, calls the library, then reads the work buffer
        /// back at the size that was passed in and frees both blocks. The caller's array is
        /// replaced, not filled in place.
        /// </summary>
        private static Bme680Driver.bsec_library_return_t bsec_set_configuration_wrapper(byte[] serialized_settings, uint n_serialized_settings, ref byte[] work_buffer, uint n_work_buffer_size)
        {
            System.IntPtr serialized_settings_Ptr = MarshalArray_byte(ref serialized_settings);
            System.IntPtr work_buffer_Ptr = MarshalArray_byte(ref work_buffer);
            Bme680Driver.bsec_library_return_t bsec_return;
            bsec_return = bsec_set_configuration(serialized_settings_Ptr, n_serialized_settings, work_buffer_Ptr, n_work_buffer_size);
            work_buffer = Marshal_IntPtr_to_byte(work_buffer_Ptr, n_work_buffer_size);
            Marshal.FreeHGlobal(serialized_settings_Ptr);
            Marshal.FreeHGlobal(work_buffer_Ptr);
            return bsec_return;
        }

        /// <summary>
        /// The state buffer passed here is a copy. The serialized state is read back into it,
        /// using the length the library reports.
        /// </summary>
        private static unsafe Bme680Driver.bsec_library_return_t bsec_get_state_wrapper(byte state_set_id, ref byte[] serialized_state, uint n_serialized_state_max, ref byte[] work_buffer, uint n_work_buffer, out uint n_serialized_state)
        {
            uint out_n_serialized_state;
            System.IntPtr serialized_state_Ptr = MarshalArray_byte(ref serialized_state);
            System.IntPtr work_buffer_Ptr = MarshalArray_byte(ref work_buffer);
            Bme680Driver.bsec_library_return_t bsec_return;
            // The length pointer targets a stack local, which the library fills with the
            // serialized length.
            bsec_return = bsec_get_state(state_set_id, serialized_state_Ptr, n_serialized_state_max, work_buffer_Ptr, n_work_buffer, &out_n_serialized_state);

            n_serialized_state = out_n_serialized_state;

            // The work buffer is freed without being read back. The state array is rebuilt at the
            // reported length, so a reported length of 0 gives an empty array.
            serialized_state = Marshal_IntPtr_to_byte(serialized_state_Ptr, out_n_serialized_state);
            Marshal.FreeHGlobal(serialized_state_Ptr);
            Marshal.FreeHGlobal(work_buffer_Ptr);
            return bsec_return;
        }

        private static unsafe Bme680Driver.bsec_library_return_t bsec_sensor_control_wrapper(long time_stamp, out Bme680Driver.bsec_bme_settings_t sensor_settings)
        {
            Bme680Driver.bsec_bme_settings_t out_sensor_settings;
            Bme680Driver.bsec_library_return_t retVal;
            retVal = bsec_sensor_control(time_stamp, &out_sensor_settings);
            sensor_settings = out_sensor_settings;
            return retVal;
        }

        /// <summary>
        /// Copies a byte array into a new unmanaged block one element at a time. The caller owns
        /// the block and must release it with FreeHGlobal. The element size is 1, so an array of n
        /// bytes gives an n-byte block.
        /// </summary>
        private static System.IntPtr MarshalArray_byte(ref byte[] bodies)
        {
            int structsize = Marshal.SizeOf(typeof(sbyte));
            System.IntPtr ptr2 = Marshal.AllocHGlobal(structsize * bodies.Length);

            for (int i = 0; i < bodies.Length; i++)
            {
                // The offset is computed as a 64-bit value so the address is not truncated in a
                // 64-bit process.
                System.IntPtr ptr3 = new System.IntPtr(ptr2.ToInt64() + (i * structsize));
                // fDeleteOld is false because the block is freshly allocated and holds nothing to
                // release.
                Marshal.StructureToPtr(bodies[i], ptr3, false);
            }

            return ptr2;
        }

        /// <summary>
        /// Reads num_of_output bytes starting at the pointer into a new array. The caller must make
        /// sure that many bytes are valid there.
        /// </summary>
        private static byte[] Marshal_IntPtr_to_byte(System.IntPtr output_list_pte, uint num_of_output)
        {
            byte[] output_list = new byte[num_of_output];
            for (int i = 0; i < num_of_output; i++)
            {
                byte output = Marshal.PtrToStructure<byte>(output_list_pte + (i * Marshal.SizeOf(typeof(byte))));
                output_list[i] = output;
            }

            return output_list;
        }

        /// <summary>
        /// Same pattern as MarshalArray_byte, but each element takes Marshal.SizeOf of the struct.
        /// If that size were 8, element 3 would be written at offset 24. The caller frees the
        /// block.
        /// </summary>
        private static System.IntPtr MarshalArray_bsec_sensor_configuration_t(ref Bme680Driver.bsec_sensor_configuration_t[] bodies)
        {
            int structsize = Marshal.SizeOf(typeof(Bme680Driver.bsec_sensor_configuration_t));
            System.IntPtr ptr2 = Marshal.AllocHGlobal(structsize * bodies.Length);

            for (int i = 0; i < bodies.Length; i++)
            {
                System.IntPtr ptr3 = new System.IntPtr(ptr2.ToInt64() + (i * structsize));
                Marshal.StructureToPtr(bodies[i], ptr3, false);
            }

            return ptr2;
        }

        /// <summary>
        /// Lays out the input structs contiguously so the native call can walk them as a C array.
        /// The caller frees the block.
        /// </summary>
        private static System.IntPtr MarshalArray_bsec_input_t(ref Bme680Driver.bsec_input_t[] bodies)
        {
            int structsize = Marshal.SizeOf(typeof(Bme680Driver.bsec_input_t));
            System.IntPtr ptr2 = Marshal.AllocHGlobal(structsize * bodies.Length);

            for (int i = 0; i < bodies.Length; i++)
            {
                System.IntPtr ptr3 = new System.IntPtr(ptr2.ToInt64() + (i * structsize));
                Marshal.StructureToPtr(bodies[i], ptr3, false);
            }

            return ptr2;
        }

        /// <summary>
        /// The reverse copy: rebuilds an array of num_of_bsec_output structs from a contiguous
        /// native block, stepping by the struct's marshalled size.
        /// </summary>
        private static Bme680Driver.bsec_output_t[] Marshal_IntPtr_to_bsec_output_t(System.IntPtr bsec_output_list, int num_of_bsec_output)
        {
            Bme680Driver.bsec_output_t[] bsec_output_list_arr = new Bme680Driver.bsec_output_t[num_of_bsec_output];
            for (int i = 0; i < num_of_bsec_output; i++)
            {
                Bme680Driver.bsec_output_t bsec_output = Marshal.PtrToStructure<Bme680Driver.bsec_output_t>(bsec_output_list + (i * Marshal.SizeOf(typeof(Bme680Driver.bsec_output_t))));
                bsec_output_list_arr[i] = bsec_output;
            }

            return bsec_output_list_arr;
        }

        /// <summary>
        /// Same as the output reader, for configuration structs. The count comes from the library's
        /// reported value, not from the block's capacity.
        /// </summary>
        private static Bme680Driver.bsec_sensor_configuration_t[] Marshal_IntPtr_to_bsec_sensor_configuration_t(System.IntPtr bsec_sensor_configuration_list, int num_of_bsec_sensor_configuration)
        {
            Bme680Driver.bsec_sensor_configuration_t[] bsec_sensor_configuration_list_arr = new Bme680Driver.bsec_sensor_configuration_t[num_of_bsec_sensor_configuration];
            for (int i = 0; i < num_of_bsec_sensor_configuration; i++)
            {
                Bme680Driver.bsec_sensor_configuration_t bsec_sensor_configuration = Marshal.PtrToStructure<Bme680Driver.bsec_sensor_configuration_t>(bsec_sensor_configuration_list + (i * Marshal.SizeOf(typeof(Bme680Driver.bsec_sensor_configuration_t))));
                bsec_sensor_configuration_list_arr[i] = bsec_sensor_configuration;
            }

            return bsec_sensor_configuration_list_arr;
        }

        /// <summary>
        /// The output block is allocated uninitialised at n_outputs slots. out_n_outputs starts at
        /// that capacity and afterwards holds the count written, so 19 slots with 6 filled yields a
        /// 6-element array.
        /// </summary>
        private static unsafe Bme680Driver.bsec_library_return_t bsec_do_steps_wrapper(Bme680Driver.bsec_input_t[] inputs, sbyte n_inputs, ref Bme680Driver.bsec_output_t[] outputs, sbyte n_outputs)
        {
            System.IntPtr inputs_list = MarshalArray_bsec_input_t(ref inputs);
            System.IntPtr output_list = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Bme680Driver.bsec_output_t)) * n_outputs);
            sbyte out_n_outputs = n_outputs;
            Bme680Driver.bsec_library_return_t bsec_return;
            bsec_return = bsec_do_steps(inputs_list, n_inputs, output_list, &out_n_outputs);
            // The outputs are read back before either block is freed, because the read goes
            // through output_list.
            outputs = Marshal_IntPtr_to_bsec_output_t(output_list, out_n_outputs);
            Marshal.FreeHGlobal(inputs_list);
            Marshal.FreeHGlobal(output_list);
            n_outputs = out_n_outputs;
            return bsec_return;
        }

        /// <summary>
        /// Follows the same copy-in, call, copy-back and free sequence as bsec_do_steps_wrapper.
        /// out_n_required_sensor_settings carries the capacity in and the written count out.
        /// </summary>
        private static unsafe Bme680Driver.bsec_library_return_t bsec_update_subscription_wrapper(Bme680Driver.bsec_sensor_configuration_t[] requested_virtual_sensors, byte n_requested_virtual_sensors, ref Bme680Driver.bsec_sensor_configuration_t[] required_sensor_settings, byte n_required_sensor_settings)
        {
            System.IntPtr requested_virtual_sensors_list = MarshalArray_bsec_sensor_configuration_t(ref requested_virtual_sensors);
            System.IntPtr required_sensor_settings_list = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Bme680Driver.bsec_sensor_configuration_t)) * n_required_sensor_settings);
            byte out_n_required_sensor_settings = n_required_sensor_settings;
            Bme680Driver.bsec_library_return_t bsec_return;
            bsec_return = bsec_update_subscription(requested_virtual_sensors_list, n_requested_virtual_sensors, required_sensor_settings_list, &out_n_required_sensor_settings);

            // The caller's array is replaced with one sized to the reported count, not filled in
            // place.
            required_sensor_settings = Marshal_IntPtr_to_bsec_sensor_configuration_t(required_sensor_settings_list, out_n_required_sensor_settings);
            Marshal.FreeHGlobal(requested_virtual_sensors_list);
            Marshal.FreeHGlobal(required_sensor_settings_list);

            n_required_sensor_settings = out_n_required_sensor_settings;

            return bsec_return;
        }
        #endregion
    }

    /// <summary>
    /// One measurement as a value type, copied to the caller on return. Temperature, Humidity,
    /// Pressure and GasResistance come from the driver read, and the other fields come from library
    /// outputs.
    /// </summary>
    public struct BME680DisplayResults
    {
        public double Temperature { get; set; }
        public double Compensated_Temperature { get; set; }
        public double Humidity { get; set; }
        public double Compensated_Humidity { get; set; }
        public double Pressure { get; set; }
        public double GasResistance { get; set; }
        public double IAQ { get; set; }

        /// <summary>
        /// Filled from the accuracy field of the IAQ output only.
        /// </summary>
        public int Accuracy { get; set; }
        public double CO2 { get; set; }
        public double bVOC { get; set; }
        public double Static_IAQ { get; set; }
    }
}
