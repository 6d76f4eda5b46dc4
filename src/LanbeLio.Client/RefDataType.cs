/*
 * Enumerates twenty-one reference data kinds with implicit values starting at zero. Inserting a
 * member shifts the value of every member after it.
 */
namespace LanbeLio.Client
{
    public enum RefDataType
    {
        Formula,
        Menu,
        PeriodConstants,
        IQNames,
        FormulaBuilderTabs,
        FormulaBuilderMetricTreeProvider,
        FormulaBuilderDisplayContextProvider,
        FormulaBuilderControlDisplayContextProvider,
        FormulaBuilderMetricProvider,
        FormulaBuilderFunctionSignatureProvider,
        OfficeItemPermissions,
        OfficeChartingSeriesParameters,
        OfficeChartingMetricTree,
        OfficeChartingMetricTreePreCache,
        OfficeChartingMetricTreeTab,
        OfficeChartingMetricProvider,
        OfficeChartingSecurityTypes,
        OfficeChartingSpecialIdentifierTypes,
        OfficeChartingSingleRatingTypes,
        SupportedMarketIndex,
        /// <summary>
        /// As the last member, this one gets the value 20 from its position.
        /// </summary>
        PluginUtilities
    }
}
