using System;

namespace CalmeFen.Calibration
{
    /// <summary>
    /// Filled from a JSON file by GetDOCalibrationData.
    /// </summary>
    public class DODefaultCalibrationData
    {
        public byte[] data { get; set; }
    }

    public class ECDefaultCalibrationData
    {
        public byte[] data { get; set; }
    }

    public class DefaultCalibrationDataFunction
    {
        /// <summary>
        /// Returns null when the file is missing or its JSON fails to deserialize. Errors while
        /// reading the file are outside the try and propagate to the caller.
        /// </summary>
        public static DODefaultCalibrationData GetDOCalibrationData(String file)
        {
            String str;
            if (System.IO.File.Exists(file))
            {
                using (var reader = new System.IO.StreamReader(file))
                    str = reader.ReadToEnd();

                try
                {
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<DODefaultCalibrationData>(str);
                }
                catch (System.Exception) { return null; }

            }
            return null;
        }

        /// <summary>
        /// Same as the DO variant: null for a missing file or bad JSON, and read errors propagate.
        /// </summary>
        public static ECDefaultCalibrationData GetECCalibrationData(String file)
        {
            String str;
            if (System.IO.File.Exists(file))
            {
                using (var reader = new System.IO.StreamReader(file))
                    str = reader.ReadToEnd();

                try
                {
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<ECDefaultCalibrationData>(str);
                }
                catch (System.Exception) { return null; }
            }
            return null;
        }
    }


}
