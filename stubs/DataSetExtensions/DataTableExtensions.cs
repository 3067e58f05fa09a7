// STAND-IN for DataTableExtensions.AsDataView of System.Data.DataSetExtensions: Mono's build of
// that assembly throws PlatformNotSupportedException from it. Declared in the program's own
// namespace, this one is bound first, and gives what .NET Framework gives: a DataView of the
// whole table.
using System.Data;

namespace JalsaVan
{
    internal static class DataTableExtensions
    {
        public static DataView AsDataView(this DataTable table)
        {
            return new DataView(table);
        }
    }
}
