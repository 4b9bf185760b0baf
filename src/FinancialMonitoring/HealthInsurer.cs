namespace FinancialMonitoring
{
    /// <summary>
    /// An insurer (СМО) of the fund. Insurers are known by the names in comboBox1; this type only
    /// keys MonitoringForm.insurers.
    /// </summary>
    class HealthInsurer
    {
    }
}
