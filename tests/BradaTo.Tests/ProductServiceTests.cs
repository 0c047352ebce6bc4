/*
 * Tests ProductService with xUnit. The database comes from the DataFolderTest base as Db, and the
 * rest are in-memory collections and a temporary CSV file. Each test seeds rows through Db or
 * builds objects, calls one or two service methods, then checks rows read back, collection
 * contents or file lines. Row-count assertions expect the touched tables to start empty in each
 * test.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using BradaTo.Classes;
using BradaTo.DataClasses;
using Xunit;

namespace BradaTo.Tests
{
    public class ProductServiceTests : DataFolderTest
    {
        /// <summary>
        /// xUnit builds a new test class instance for every test, so this instance is never shared
        /// between tests.
        /// </summary>
        private readonly ProductService service = new ProductService();

        [Fact]
        public void NewEmptyEventGetsNextIdTodayAndDefaultName()
        {
            // Two calls for the same product give ids 1 and 2. The new id is one past the current
            // maximum, starting from an empty table.
            service.createNewEmptyEvent(Db, 3);
            service.createNewEmptyEvent(Db, 3);

            DataTable rows = Db.ExecuteQuery("select id, productId, eventName, dateStart, dateFinish from events order by id;");
            // Today in the service's integer date form; the query returns every column except id
            // as text, hence ToString.
            string today = CodecHelper.DateToInt(DateTime.Now).ToString();
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(new object[] { 2L, "3", "New event", today, today }, rows.Rows[1].ItemArray);
        }

        [Fact]
        public void EventTypesAreListedOnceAndAnEventIsDeleted()
        {
            // Two of the three events are of type "Sale". The expected list holds each type once,
            // in first-seen order.
            Db.ExecuteNonQuery("insert into events (id, eventType) values (?, ?), (?, ?), (?, ?);", 1, "Sale", 2, "Press", 3, "Sale");

            Assert.Equal(new[] { "Sale", "Press" }, service.getEventTypes(Db));

            // Only id is set on the passed event, so deletion is matched by id alone.
            service.deleteEvent(Db, new MarketingEvent { id = 2 });
            Assert.Equal(new[] { "Sale" }, service.getEventTypes(Db));
        }

        [Fact]
        public void EventIsFoundByIdInAList()
        {
            MarketingEvent launch = new MarketingEvent { id = 5 };
            ObservableCollection<MarketingEvent> events = new ObservableCollection<MarketingEvent> { new MarketingEvent { id = 4 }, launch };

            // Same checks identity: the list's own instance comes back, not a copy. An id that is
            // not in the list gives null.
            Assert.Same(launch, service.findEventById(5, events));
            Assert.Null(service.findEventById(6, events));
        }

        [Fact]
        public void NewEmptyCompetitorGetsNextIdAndPlaceholderName()
        {
            service.createNewEmptyCompetitor(Db, 3);
            service.createNewEmptyCompetitor(Db, 3);

            DataTable rows = Db.ExecuteQuery("select id, productId, l59bb40a8ec256af8512a27eb24e6373a, mixMark from competitors order by id;");
            Assert.Equal(2, rows.Rows.Count);
            // The new row gets the placeholder name and an empty mixMark.
            Assert.Equal(new object[] { 2L, "3", "Name of a product", "" }, rows.Rows[1].ItemArray);
        }

        /// <summary>
        /// Builds a table of 29 unnamed text columns from (order id, status, date) triples. Column
        /// 0 is the row number from "1", column 1 is product "3", column 2 is the order id, column
        /// 3 is the date, column 4 is the status, column 9 is "1", and the rest are "x".
        /// </summary>
        private static DataTable OrderRows(params string[] idStatusDate)
        {
            DataTable table = new DataTable();
            for (int column = 0; column < 29; column++)
            {
                table.Columns.Add();
            }
            // The argument count must be a multiple of three, or idStatusDate[i + 2] runs past the
            // array.
            for (int i = 0; i < idStatusDate.Length; i += 3)
            {
                object[] row = new object[29];
                Array.Fill(row, "x");
                row[0] = (i / 3 + 1).ToString();
                row[1] = "3";
                row[2] = idStatusDate[i];
                row[3] = idStatusDate[i + 2];
                row[4] = idStatusDate[i + 1];
                row[9] = "1";
                table.Rows.Add(row);
            }
            return table;
        }

        [Fact]
        public void FillOrdersKeepsEveryRowWithoutExclusion()
        {
            // Sets the thread's culture to invariant so the date "20240315" formats as
            // "03/15/2024".
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The placeholder Order is not at index 0 afterwards, so the list is refilled from the
            // table.
            ObservableCollection<Order> orders = new ObservableCollection<Order> { new Order() };

            service.FillOrders(OrderRows("A", "Complete", "20240315", "A", "Refunded", "20240316", "B", "Pending", "20240317"), orders, false);

            Assert.Equal(new[] { "Complete", "Refunded", "Pending" }, new[] { orders[0].Status, orders[1].Status, orders[2].Status });
            Assert.Equal("03/15/2024", orders[0].Date);
            Assert.Equal(1, orders[0].Quantity);
        }

        [Fact]
        public void FillOrdersWithExclusionDropsRefundedAndIncompleteOrders()
        {
            ObservableCollection<Order> orders = new ObservableCollection<Order>();

            // A and E also have a Refunded or Chargeback row, so all their rows are dropped, even
            // E's earlier-dated Complete row listed after it. C is dropped as Pending, and B and D
            // stay in table order.
            service.FillOrders(OrderRows(
                "A", "Complete", "20240301",
                "B", "Complete", "20240302",
                "C", "Pending", "20240303",
                "A", "Refunded", "20240304",
                "D", "Complete", "20240305",
                "E", "Chargeback", "20240307",
                "E", "Complete", "20240306"), orders, true);

            Assert.Equal(new[] { "B", "D" }, new[] { orders[0].OrderId, orders[1].OrderId });
            Assert.Equal(2, orders.Count);
        }

        [Fact]
        public void OrdersExportToOneQuotedCsvLineEach()
        {
            ObservableCollection<Order> orders = new ObservableCollection<Order>();
            service.FillOrders(OrderRows("A", "Complete", "20240301", "B", "Pending", "20240302"), orders, false);
            // A Guid name avoids clashing with other temp files.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");

            service.ExportOrdersToCsv(orders, file);

            string[] lines = File.ReadAllLines(file);
            // Deleted before the assertions, so a failing check does not leave the file behind.
            File.Delete(file);
            // Two orders give exactly two lines, with no header line.
            Assert.Equal(2, lines.Length);
            // Fields are joined by comma and space: 27 per line, each wrapped in quotes with no
            // inner quote. The second line starts with row number, product and order id, and its
            // fifth field is the status.
            string[] fields = lines[1].Split(", ");
            Assert.Equal(27, fields.Length);
            Assert.All(fields, field => Assert.Matches("^\"[^\"]*\"$", field));
            Assert.Equal(new[] { "\"2\"", "\"3\"", "\"B\"" }, fields[..3]);
            Assert.Equal("\"Pending\"", fields[4]);
        }

        [Fact]
        public void SearchWithEveryFilterEmptyClearsTheList()
        {
            ObservableCollection<Order> orders = new ObservableCollection<Order> { new Order() };

            // Product 3 with all nine filters empty leaves the prefilled list empty.
            service.SearchOrders(Db, orders, 3, "", "", "", "", "", "", "", "", "");

            Assert.Empty(orders);
        }

        [Fact]
        public void ProductIsFoundByIdAndAddedProductGetsNextId()
        {
            // The database holds ids 4 and 9, but the collection holds only 4. AddProduct returns
            // 9 + 1 = 10 and adds "Gamma" to the collection, while id 9 is not found because
            // lookup searches only the collection.
            Db.ExecuteNonQuery("insert into products (id, name) values (?, ?), (?, ?);", 4, "Alpha", 9, "Beta");
            ProductCollection products = new ProductCollection { new Product2 { Id = 4, Name = "Alpha" } };

            Assert.Equal(10, service.AddProduct("Gamma", products, Db));

            Assert.Equal("Gamma", service.FindProductById(10, products).Name);
            Assert.Equal("Alpha", service.FindProductById(4, products).Name);
            Assert.Null(service.FindProductById(9, products));
        }

        [Fact]
        public void DeletedImportSourceLeavesTheListAndMarksBothProductsOutOfDate()
        {
            Product2 owner = new Product2 { Id = 1, IsUpToDate = true };
            Product2 selected = new Product2 { Id = 2, IsUpToDate = true };
            Product2 other = new Product2 { Id = 3, IsUpToDate = true };
            ImportSource source = new ImportSource { Id = 7, ForProductId = 1 };
            selected.ImportSources.Add(source);

            // The source's ForProductId is 1, the owner, while the selected product holds it. Both
            // are marked out of date and the third product is untouched.
            service.DeleteImportSource(Db, new ProductCollection { owner, selected, other }, selected, source);

            Assert.Empty(selected.ImportSources);
            Assert.False(owner.IsUpToDate);
            Assert.False(selected.IsUpToDate);
            Assert.True(other.IsUpToDate);
        }

        [Fact]
        public void DailySalesGiveThirtyOneDaysEndingTodayWithMondaysMarked()
        {
            // No sales rows exist, so every amount is 0.0. Index 30 is today and index 0 is thirty
            // days back, with Monday flagged as 1.
            ObservableCollection<DailyStat> days = service.GetDailySales(new Product2 { Id = 3 }, Db);

            Assert.Equal(31, days.Count);
            for (int i = 0; i < 31; i++)
            {
                DateTime day = DateTime.Now.AddDays(i - 30);
                Assert.Equal(CodecHelper.DateToInt(day), days[i].Date);
                Assert.Equal(day.DayOfWeek == DayOfWeek.Monday ? 1 : 0, days[i].Monday);
                Assert.Equal(0.0, days[i].Amount);
            }
        }

        [Fact]
        public void FailingSqlGivesNullAndEmptyTableGivesMaxIdZero()
        {
            // A failing query returns null, and the failing insert on the next line does not
            // throw. An empty importSources table reports a maximum id of 0.
            Assert.Null(Db.ExecuteQuery("select id from noSuchTable;"));
            Db.ExecuteNonQuery("insert into noSuchTable values (1);");
            Assert.Equal(0, Db.GetMaxIdForTable("importSources"));
        }
    }
}
