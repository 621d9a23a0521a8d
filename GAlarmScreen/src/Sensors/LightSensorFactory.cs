/*
 * Returns the first light sensor that can be built on this device, trying one implementation and
 * then the other, or null when neither is available.
 */
using System;

namespace Sensors
{
    public static class LightSensorFactory
    {
        /// <summary>
        /// Will attempt to create a light sensor object based on available device interfaces.
        /// </summary>
        /// <returns>ILightSensor object, if light sensor is not available on the device returns null.</returns>
        public static ILightSensor CreateLightSensor()
        {
            try
            {
                return HTCLightSensor.Create();
            }
            catch (Exception){}

            try
            {
                return SamsungLightSensor.Create();
            }
            catch (Exception){}


            // Reached only when both Create calls threw, so callers must check the result for
            // null.
            return null;
        }
    }
}
