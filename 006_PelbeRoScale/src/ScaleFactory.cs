/*
 * Turns a scale type, given as an enum value or a display name, into a driver object whose
 * constructor opens the serial port. Names are rewritten into enum member names and parsed.
 */
using System;

namespace PelbeRo.Scale
{
    public class ScaleFactory
    {
        public static IScale CreateScale(string scaleType, string comPort)
        {
            return CreateScale(ConvertScaleType(scaleType), comPort);
        }

        public static IScale CreateScale(ScaleType type, string comPort)
        {
            switch (type)
            {
                case ScaleType.Ruddweigh_300:
                    return new Ruddweigh300(comPort);
                case ScaleType.AMI_BP1:
                    return new AMIBP1(comPort);
                case ScaleType.ADAM_AE202:
                    return new ADAM202(comPort);
                default:
                    // Every other type, such as Ruddweigh_700 or TRU_Test_XR3000, uses the generic
                    // driver at 9600 baud.
                    return new GenericScale(comPort);
            }
        }

        public static ScaleType ConvertScaleType(string scaleType)
        {
            // Example: "AMI BP-1" becomes "AMI_BP-1", then "AMI_BP_1", which parses to 6, the same
            // as AMI_BP1.
            var peName = scaleType.Replace(' ', '_');
            peName = peName.Replace("(", "");
            peName = peName.Replace(")", "");
            peName = peName.Replace("-", "_");

            // Enum.Parse is case-sensitive here and throws ArgumentException for a name with no
            // matching member.
            return (ScaleType) Enum.Parse(typeof (ScaleType), peName);
        }
    }
}
