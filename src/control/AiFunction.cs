/*
 * Functions assignable to an analog input. Values are explicit and not in declaration order: pumps
 * 1-2 use low numbers, pumps 3-6 continue from 16, and 1-3 are unused, so a new member needs a
 * number not yet taken.
 */
namespace display_viewer.control
{
    public enum AiFunction
    {
        NoFunction = 0,
        Flow = 4,

        LevelUltraSonicSensor = 5,
        LevelPressureSensor = 6,

        MotorCurrentPump1 = 7,
        MotorCurrentPump2 = 8,
        MotorCurrentPump3 = 16,
        MotorCurrentPump4 = 17,
        MotorCurrentPump5 = 18,
        MotorCurrentPump6 = 19,

        WaterInOilPump1 = 9,
        WaterInOilPump2 = 10,
        WaterInOilPump3 = 20,
        WaterInOilPump4 = 21,
        WaterInOilPump5 = 22,
        WaterInOilPump6 = 23,

        InsulationResistance = 11,
        OutletPressure = 24,

        Power = 12,
        PowerPump1 = 25,
        PowerPump2 = 26,
        PowerPump3 = 27,
        PowerPump4 = 28,
        PowerPump5 = 29,
        PowerPump6 = 30,

        UserDefinedSensor1 = 13,
        UserDefinedSensor2 = 14,
        UserDefinedSensor3 = 15
    }
}
