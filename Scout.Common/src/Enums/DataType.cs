using System;

namespace Scout.Common.Enums
{
    /// <summary>
    /// Stored as ushort. Unnumbered members take sequential values, so inserting one shifts all
    /// later ones up to ExternalAudioSwitch; Altitude is matched by this value in RoutePointHelper.
    /// </summary>
    public enum DataType : ushort
    {
        //0
        Multi = 0,
        //1
        DiscreteState,
        //2
        Frequency,
        //3
        Voltage,
        //4
        Count,
        //5
        PulseWithModulation,
        //6
        FuelLevel,
        //7
        Navigation,
        //8
        FuelRate,
        //9
        EngineSpeed,
        //10
        Temperature,
        //11
        MovingState,
        //12
        TripState,
        //13
        TyreState,
        //14
        Pressure,
        //15
        Alarm,
        //16
        EngineMoveTime,
        //17
        EngineStopTime,
        //18
        ParkTime,
        //19
        OpenCase,
        //ModemState
        ModemState,
        //Ignition
        Ignition,
        //Acceleration
        Acceleration,
        //MechanismPositionState
        MechanismPositionState,
        //MechanismMoveState
        MechanismMoveState,
        // Общий расход топлива
        TotalFuelRate,
        // Общее время работы двигателя
        TotalEngineTime,
        // Вес, приходящийся на ось автомобиля
        AxelWeight,
        // Вес прицепа
        TrailerWeight,
        // Вес полезной нагрузки
        CargoWeight,
        // Общий пробег
        TotalRun,
        // Аналоговые данные с дискретными сенсорами
        DiscreteSensors,
        //CreationReasone
        CreationReasone,
        //Power state
        PowerState,
        //Voltage 0,0001 precision
        VoltageEx,
        //Frequency 0,001666 - 1666,68 Hz 0,001666 precision
        FrequencyEx,
        //Количество импульсов 0,0001 precision
        CountEx,
        // Высота в метрах
        Altitude,
        // Текущий расход топлива
        FuelRateEx,
        //stateFlags
        StateFlags,
        //DiscreteOutputState
        DiscreteOutputState,
        //VoltageOutputState
        VoltageOutputState,
        // дата и время
        DateTime,
        //Current
        Current,
        //RetransationData
        RetransmitData,
        // Текстовые сообщения
        Sms,
        // Данные GSM
        VoiceCallData,
        //NoData
        NoData,
        //ErrorState
        ErrorState,
        // Данные iButton
        IdData,
        // Статус устройства
        Status,
        // Текстовые сообщения
        TextMessage,
        // Данные о скорости
        AccelBrake,
        // Уровень вибрации
        VibrationLevel,
        //Данные о состоянии питания
        PowerStatus,
        //Плотность бетонной смеси
        Density,
        //Вес бетонної суміші
        GapWeight,
        //ТАХО
        TahoState,
        //EGTS event reason
        EgtsCreateReason,
        //ЕГТС аксел
        EgtsAccelData,
        //DimmerState
        DimmerState,
        //BeamHeadlightsState
        BeamHeadlightsState,
        //SeatBeltState
        SeatBeltState,
        //Crash Sensor
        CrashSensor,
        //CrashSensor Data
        CrashSensorData,
        //Дополнительный ящик
        OpenAdditionalCase,
        //iButton Данные РВД
        IdFueler,
        //Акселерометр по ребру
        AccelToSide,
        //Датчик удара
        CrashSensorState,
        //Экстренный вызов, нажата кнопка
        EmergencyCallButton,
        //Переключатель аудио
        ExternalAudioSwitch,
        //VLT_ACC
        VLT_ACC = 72,
        //VLT_SUP
        VLT_SUP = 73,
        //LevelGage
        LevelGage = 74,
        //Смарт карта
        SmartCardState = 77,
        //Выкл.
        Off = 0xFFFF
    }
}
