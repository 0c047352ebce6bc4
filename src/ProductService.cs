/*
 * Reads and writes products, marketing events, competitors, orders, import sources and sales
 * figures in a Database. It builds SQL text, mostly by joining CodecHelper.Decode fragments with
 * escaped or quoted values. It then maps the returned DataTable rows, by column index, onto the
 * app's data objects. Callers pass in the Database and the collections to fill: loaders append to
 * or clear those collections, while the statistics getters return new collections or rounded
 * strings. InsertOrder feeds orders in, UpdateProductStatistics turns one product's order rows
 * into per-date and per-country rows while reporting BackgroundWorker progress, and the Get
 * methods read figures back. Date keys are built as integers of the form year*10000+month*100+day,
 * and the Database field and country list are static, so all instances share them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Data;
using BradaTo.Classes;
using BradaTo.DataClasses;
using BradaTo.Properties;

namespace BradaTo
{
	public class ProductService
	{
		/// <summary>
		/// Static, so the Connection property of every ProductService instance reads and writes
		/// this one Database object.
		/// </summary>
		private static Database connection = new Database();

		/// <summary>
		/// Lines of the country list. LoadCountryLookup fills it once, when InsertOrder first finds
		/// it empty, and GetCountryCode searches it.
		/// </summary>
		private static List<string> countryLookup = new List<string>();

		/// <summary>
		/// An instance property over a static field, so setting it on one instance changes it for
		/// all of them.
		/// </summary>
		public Database Connection
		{
			get
			{
				return connection;
			}
			set
			{
				connection = value;
			}
		}

		/// <summary>
		/// Public and settable, so a replacement list also becomes what InsertOrder and
		/// GetCountryCode use. A non-empty replacement stops LoadCountryLookup from ever running.
		/// </summary>
		public static List<string> CountryLookup
		{
			get
			{
				return countryLookup;
			}
			set
			{
				countryLookup = value;
			}
		}

		/// <summary>
		/// Removes carriage returns before splitting on line feeds, so CRLF and LF text give the
		/// same entries. Every line is appended, including an empty one after a trailing newline,
		/// and nothing is cleared first; InsertOrder calls this only while the list is empty.
		/// </summary>
		private static void LoadCountryLookup()
		{
			string text = CountryListSource.CountryLookup;
			text = text.Replace("\r", "");
			string[] lines = text.Split('\n');
			foreach (string item in lines)
			{
				CountryLookup.Add(item);
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
		/// becomes it''s. Null becomes an empty string, and unlike EscapeSqlString nothing else is
		/// changed.
		/// </summary>
		private static string QuoteSqlText(string value)
		{
			return (value ?? "").Replace("'", "''");
		}

		/// <summary>
		/// Looks for the first lookup line that contains :country: at a position after 0, so the
		/// name must follow a leading code field, and returns the text before the first colon. For
		/// a line AB:Name: and country Name, the match is at index 2, which gives AB. With no
		/// match, or when the name is the last field with no trailing colon, the input comes back
		/// unchanged.
		/// </summary>
		private string GetCountryCode(string country)
		{
			foreach (string item in CountryLookup)
			{
				if (0 < item.IndexOf(":" + country + ":"))
				{
					string[] fields = item.Split(':');
					return fields[0];
				}
			}
			return country;
		}

		/// <summary>
		/// Appends products from the database to products, then reloads the events of every product
		/// in the collection. Nothing is cleared, so products that were already there also get
		/// their events reloaded.
		/// </summary>
		public void loadDataFromDb(Database Db, ProductCollection products)
		{
			LoadProducts(Db, products);
			foreach (Product2 product in products)
			{
				loadEventsFormDB(Db, product, products);
			}
		}

		/// <summary>
		/// Clears the product's events and refills them from a decoded query: an Id of -1 uses the
		/// query with no product id, and any other Id is spliced into the second query. Columns 0
		/// to 10 map in order to id, isChecked, productId, name, type, duration type, start,
		/// finish, cost, person and description, the order createNewEmptyEvent inserts. Every row's
		/// product id must be in products, or FindProductById returns null and reading Name throws.
		/// </summary>
		public void loadEventsFormDB(Database Db, Product2 product, ProductCollection products)
		{
			product.productEvents.Clear();
			string sQuery = "";
			if (-1 == product.Id)
			{
				sQuery = CodecHelper.Decode("ewfnH/TNrGmiKk0BY+Bj0747vcq/Dw2iECagM9mfxQpKzn/e3SEuR6MXbhV+5wq4xndsWa9sbEt2Z0T52oc6Rg==");
			}
			else
			{
				sQuery = CodecHelper.Decode("ewfnH/TNrGmiKk0BY+Bj0+r7YfIphf5qgMRms5ED8hmZBxnpIi4TqO1DkDi/EQ4NTX1RIG81/+12Z0T52oc6Rg==") + product.Id.ToString() + CodecHelper.Decode("R2LKM+inSKEhVJyH1guqK+4CFNRmld5QRonyKnggeXNXfuTw8Jnu6w==");
			}
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					// isChecked is true for any stored text other than 0, so an empty value also
					// counts as checked. int.Parse and double.Parse throw on any text that is not
					// a number.
					MarketingEvent item = new MarketingEvent
					{
						id = int.Parse(dataTable.Rows[i].ItemArray[0].ToString()),
						isChecked = "0" != dataTable.Rows[i].ItemArray[1].ToString(),
						productId = int.Parse(dataTable.Rows[i].ItemArray[2].ToString()),
						productName = FindProductById(int.Parse(dataTable.Rows[i].ItemArray[2].ToString()), products).Name,
						eventName = dataTable.Rows[i].ItemArray[3].ToString(),
						eventType = dataTable.Rows[i].ItemArray[4].ToString(),
						eventDurationType = int.Parse(dataTable.Rows[i].ItemArray[5].ToString()),
						dateStartInt = int.Parse(dataTable.Rows[i].ItemArray[6].ToString()),
						dateFinishInt = int.Parse(dataTable.Rows[i].ItemArray[7].ToString()),
						cost = double.Parse(dataTable.Rows[i].ItemArray[8].ToString()),
						person = dataTable.Rows[i].ItemArray[9].ToString(),
						description = dataTable.Rows[i].ItemArray[10].ToString()
					};
					product.productEvents.Add(item);
				}
			}
		}

		/// <summary>
		/// Clears and refills the product's competitors. Only columns 0, 2, 5 and 37 are read, so
		/// each row needs at least 38 columns. createNewEmptyCompetitor lists
		/// l59bb40a8ec256af8512a27eb24e6373a third, productSlogan sixth and mixMark thirty-eighth.
		/// </summary>
		public void loadCompetitorsForProductFromDB(Database Db, Product2 product)
		{
			product.Competitors.Clear();
			string sQuery = CodecHelper.Decode("ewfnH/TNrGlqlMdfHuhPNSkqzTyU1LtNHtvzp5TXXrBUbkcrwGvRRG9xeGEcr1GX") + product.Id.ToString() + CodecHelper.Decode("A3ytojnbMmdn6bjWxWQFbMINpHCUrtHG+tcQA7lfv9u4oHXssNQ//g==");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable == null || dataTable.Rows.Count <= 0)
			{
				return;
			}
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				SECompetitor item = new SECompetitor
				{
					Id = int.Parse(dataTable.Rows[i].ItemArray[0].ToString()),
					Name = dataTable.Rows[i].ItemArray[2].ToString(),
					Slogan = dataTable.Rows[i].ItemArray[5].ToString(),
					MixMark = int.Parse(dataTable.Rows[i].ItemArray[37].ToString())
				};
				product.Competitors.Add(item);
			}
		}

		/// <summary>
		/// Appends one Product2 per row, with the id from column 0 and the unescaped name from
		/// column 1. The collection is not cleared first, and a null or empty result adds nothing.
		/// </summary>
		public void LoadProducts(Database Db, ObservableCollection<Product2> products)
		{
			string sQuery = CodecHelper.Decode("ewfnH/TNrGmOuPSCt67I7Jg58Eg4mkSroKtduN7DpGsXTT7Qkq53iA==");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable == null || dataTable.Rows.Count <= 0)
			{
				return;
			}
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				Product2 item = new Product2
				{
					Id = int.Parse(dataTable.Rows[i].ItemArray[0].ToString()),
					Name = UnescapeSqlString(dataTable.Rows[i].ItemArray[1].ToString())
				};
				products.Add(item);
			}
		}

		/// <summary>
		/// Returns 30 counts, where slot 0 is 30 days back and higher slots are closer to now.
		/// Column 0 must be yyyyMMdd text and column 2 the count.
		/// </summary>
		public int[] GetLast30DaySales(int productId, Database Db)
		{
			int[] result = new int[30];
			DateTime startDay = DateTime.Now.AddDays(-30.0);
			// Today and the start day as integers year*10000+month*100+day, the date form spliced
			// into the query.
			int today = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
			int startDate = startDay.Year * 10000 + startDay.Month * 100 + startDay.Day;
			string[] queryParts = new string[7]
			{
				CodecHelper.Decode("ewfnH/TNrGnlTGxHicT7eOUml63HcQGZDoe71ZmmhnKUqLR2r3eMg3ZnRPnahzpG"),
				today.ToString(),
				CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg=="),
				startDate.ToString(),
				CodecHelper.Decode("p5WyUlxgJwgMYbutg6bY3Kepzhx+dzJd"),
				productId.ToString(),
				CodecHelper.Decode("GpTCibMZJK4=")
			};
			DataTable dataTable = Db.ExecuteQuery(string.Concat(queryParts));
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					string s = dataTable.Rows[i].ItemArray[0].ToString();
					int year = int.Parse(s.Substring(0, 4));
					int month = int.Parse(s.Substring(4, 2));
					int day = int.Parse(s.Substring(6, 2));
					DateTime value = new DateTime(year, month, day);
					// The slot is 30 minus the whole days between now and that date at midnight. A
					// row 5 days old gives 5 whole days at any hour of today, and so slot 25. A
					// second row for the same day overwrites the first.
					int slot = 30 - (DateTime.Now - value).Days;
					if (0 <= slot && slot < result.Length)
					{
						result[slot] = int.Parse(dataTable.Rows[i].ItemArray[2].ToString());
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Needs the two decoded bound queries to return non-empty text in row 0; a null table, no
		/// rows or an empty string stops before any write. Order rows are read with count at column
		/// 0, amount 1, country 2, date 3 and an event id 4. Progress is reported as 100 plus a
		/// percentage, starting at 101, so the receiver must accept values above 100. One statement
		/// runs per distinct event id, daily rows are inserted, and country rows are added to
		/// stored totals or inserted.
		/// </summary>
		private void UpdateProductStatistics(Product2 product, Database Db, BackgroundWorker worker)
		{
			if (worker != null)
			{
				worker.ReportProgress(101);
			}
			string[] startDateQuery = new string[5]
			{
				CodecHelper.Decode("HOxQLqYHrOXy+fplfr6aKg=="),
				")",
				CodecHelper.Decode("OS6IQtkMfvPi0PIzZC3qBYJo0+DedhB5TX1RIG81/+12Z0T52oc6Rg=="),
				product.Id.ToString(),
				"';"
			};
			DataTable startDateTable = Db.ExecuteQuery(string.Concat(startDateQuery));
			// Each bound is the first column of row 0, and it is spliced as is between the decoded
			// parts of the orders query.
			if (startDateTable == null || startDateTable.Rows.Count == 0)
			{
				return;
			}
			string startDate = startDateTable.Rows[0].ItemArray[0].ToString();
			string[] finishDateQuery = new string[5]
			{
				CodecHelper.Decode("HOxQLqYHrOUCam2kEGg2Jg=="),
				")",
				CodecHelper.Decode("OS6IQtkMfvPi0PIzZC3qBYJo0+DedhB5TX1RIG81/+12Z0T52oc6Rg=="),
				product.Id.ToString(),
				"';"
			};
			DataTable finishDateTable = Db.ExecuteQuery(string.Concat(finishDateQuery));
			if (finishDateTable == null || finishDateTable.Rows.Count == 0)
			{
				return;
			}
			string finishDate = finishDateTable.Rows[0].ItemArray[0].ToString();
			if ("" == finishDate || "" == startDate)
			{
				return;
			}
			int.Parse(startDate.Substring(0, 4));
			int.Parse(startDate.Substring(4, 2));
			int.Parse(startDate.Substring(6, 2));
			int.Parse(finishDate.Substring(0, 4));
			int.Parse(finishDate.Substring(4, 2));
			int.Parse(finishDate.Substring(6, 2));
			List<CountryStat> countryStatList = new List<CountryStat>();
			List<DailyStat> dateStatList = new List<DailyStat>();
			List<int> eventStatList = new List<int>();
			// Stays -1 when no order rows come back, and in that case none of the writes below
			// run.
			int countProgressSteps = -1;
			string[] ordersQuery = new string[7]
			{
				CodecHelper.Decode("Y7pIXs2r8gn6XVyYRRAYmf3ALEYeWnifP/H+UOU9YkwY/gLbguvSyBRKYlnP8GGp3uInAdrtQQ5sJzL/p1zoGEOPUadAjG8D"),
				finishDate,
				CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg=="),
				startDate,
				CodecHelper.Decode("5mIBrrE0PJMeEkXUwjz87b0XhXfGz6UdbakpKqzDGf4HMwSR1TE5rG5WxDomMYD6TaqoR//kHmsWgSaFwTUuPQ=="),
				product.Id.ToString(),
				CodecHelper.Decode("GpTCibMZJK4=")
			};
			DataTable ordersTable = Db.ExecuteQuery(string.Concat(ordersQuery));
			if (ordersTable != null && 0 < ordersTable.Rows.Count)
			{
				// A first estimate of four steps per row, so this pass reports from 100 up to
				// below 125 before the real count is known.
				countProgressSteps = ordersTable.Rows.Count * 4;
				for (int i = 0; i < ordersTable.Rows.Count; i++)
				{
					if (worker != null)
					{
						worker.ReportProgress(100 + i * 100 / countProgressSteps);
					}
					// Blocks the worker thread for at least one millisecond per step, so long
					// tables add that much to the run time.
					Thread.Sleep(1);
					bool anyMatchingValuesFound = false;
					// The country is trimmed for matching. Each row adds its event id once in this
					// country pass and once in the date pass below, so eventStatList ends with two
					// entries per row.
					string country = ordersTable.Rows[i].ItemArray[2].ToString().Trim();
					foreach (CountryStat countryStat in countryStatList)
					{
						if (countryStat.Country.Equals(country))
						{
							countryStat.Count += int.Parse(ordersTable.Rows[i].ItemArray[0].ToString());
							countryStat.Amount += double.Parse(ordersTable.Rows[i].ItemArray[1].ToString());
							anyMatchingValuesFound = true;
							eventStatList.Add(int.Parse(ordersTable.Rows[i].ItemArray[4].ToString()));
							break;
						}
					}
					if (!anyMatchingValuesFound)
					{
						// Count and Amount start from this row, and later rows with the same
						// country add to them.
						CountryStat newCountryStat = new CountryStat
						{
							Country = ordersTable.Rows[i].ItemArray[2].ToString(),
							Count = int.Parse(ordersTable.Rows[i].ItemArray[0].ToString()),
							Amount = double.Parse(ordersTable.Rows[i].ItemArray[1].ToString())
						};
						countryStatList.Add(newCountryStat);
						eventStatList.Add(int.Parse(ordersTable.Rows[i].ItemArray[4].ToString()));
					}
					bool anyDateValuesFound = false;
					// Rows with the same integer date share one DailyStat, whose count and amount
					// are summed the same way as per country.
					int date = int.Parse(ordersTable.Rows[i].ItemArray[3].ToString());
					foreach (DailyStat dateStatsItem in dateStatList)
					{
						if (dateStatsItem.Date == date)
						{
							dateStatsItem.Count += int.Parse(ordersTable.Rows[i].ItemArray[0].ToString());
							dateStatsItem.Amount += double.Parse(ordersTable.Rows[i].ItemArray[1].ToString());
							anyDateValuesFound = true;
							eventStatList.Add(int.Parse(ordersTable.Rows[i].ItemArray[4].ToString()));
							break;
						}
					}
					if (!anyDateValuesFound)
					{
						DailyStat newDailyStat = new DailyStat
						{
							Date = int.Parse(ordersTable.Rows[i].ItemArray[3].ToString()),
							Count = int.Parse(ordersTable.Rows[i].ItemArray[0].ToString()),
							Amount = double.Parse(ordersTable.Rows[i].ItemArray[1].ToString())
						};
						dateStatList.Add(newDailyStat);
						eventStatList.Add(int.Parse(ordersTable.Rows[i].ItemArray[4].ToString()));
					}
				}
				// The real step count: first-pass rows, event ids, daily rows and country rows.
				// stepsDone tracks how many steps are already done, so progress keeps rising across
				// the phases.
				countProgressSteps = ordersTable.Rows.Count + eventStatList.Count + dateStatList.Count + countryStatList.Count;
				int stepsDone = ordersTable.Rows.Count;
				// Sorting puts equal ids side by side, so comparing with previousEventId skips
				// duplicates without a set.
				eventStatList.Sort();
				int previousEventId = -1;
				for (int j = 0; j < eventStatList.Count; j++)
				{
					// Progress is reported for every entry, including skipped repeats, so this
					// phase moves through the full list count.
					if (worker != null)
					{
						worker.ReportProgress(100 + (stepsDone + j) * 100 / countProgressSteps);
					}
					if (previousEventId != eventStatList[j])
					{
						Db.ExecuteNonQuery(CodecHelper.Decode("fKnlQFNjJrIN/j14vJKe5kfrBvof/XEycJZ5nb4vvU0/fVnhqYs2qHZnRPnahzpG") + eventStatList[j].ToString() + "'");
						previousEventId = eventStatList[j];
						Thread.Sleep(1);
					}
				}
				stepsDone += eventStatList.Count;
				if (0 < dateStatList.Count)
				{
					int dailyStep = 0;
					foreach (DailyStat dailyStat in dateStatList)
					{
						// Writes one row per date with the product id, count and amount. The
						// numbers go through ToString, so their text follows the current culture.
						string dailyInsert = CodecHelper.Decode("lt8WxWeNj2w99Z4ump1ma9jVeaRnPeRzqRWOX1Vu6GlqTkg8KBbKi6ZJIsyTMdaTkQf0eSJ9PbevLO5KxMVOYg==") + ")" + CodecHelper.Decode("7xW7Mev/DIkWgSaFwTUuPQ==") + dailyStat.Date.ToString() + "', '" + product.Id.ToString() + "', '" + dailyStat.Count.ToString() + "', '" + dailyStat.Amount.ToString() + "');";
						Db.ExecuteNonQuery(dailyInsert);
						if (worker != null)
						{
							worker.ReportProgress(100 + (stepsDone + dailyStep++) * 100 / countProgressSteps);
						}
						Thread.Sleep(1);
					}
					stepsDone += dailyStep;
				}
				if (0 < countryStatList.Count)
				{
					int countryStep = 0;
					foreach (CountryStat countryStat in countryStatList)
					{
						string[] countryQuery = new string[5]
						{
							CodecHelper.Decode("cMZ/eRSU8WMXrJQqV616VW1Yje0WyhMTnxbBnv0GF7Dl6AgnH3Np6Znb/wA5bnEYDGG7rYOm2Nynqc4cfncyXQ=="),
							product.Id.ToString(),
							CodecHelper.Decode("YLv4ST16syE4vd5QR+nR8g=="),
							QuoteSqlText(countryStat.Country.Trim()),
							"'"
						};
						// Reads the stored count and amount for this product and trimmed country.
						// If a row exists, the new totals are added and written back; otherwise a
						// row is inserted.
						DataTable countryTable = Db.ExecuteQuery(string.Concat(countryQuery));
						if (countryTable != null && 0 < countryTable.Rows.Count)
						{
							int count = 0;
							double amount = 0.0;
							// Stored text that does not parse counts as 0. For example, stored 5
							// and 20 plus new 2 and 8.5 are written back as 7 and 28.5.
							int.TryParse(countryTable.Rows[0].ItemArray[0].ToString(), out count);
							double.TryParse(countryTable.Rows[0].ItemArray[1].ToString(), out amount);
							count += (int)countryStat.Count;
							amount += countryStat.Amount;
							string countryUpdate = CodecHelper.Decode("aPTyBbWZB3SJqZlqP9PAb045/GTbQtGzQCkhINzK2wZ2Z0T52oc6Rg==") + count.ToString() + CodecHelper.Decode("ue8t2NC6eUMjDZJfZWvsdg==") + amount.ToString() + CodecHelper.Decode("SdotWXjLNUj4x6iy10gBmzPORNVTf6SP") + product.Id.ToString() + CodecHelper.Decode("YLv4ST16syE4vd5QR+nR8g==") + QuoteSqlText(countryStat.Country.Trim()) + "'";
							Db.ExecuteNonQuery(countryUpdate);
						}
						else
						{
							string[] countryInsert = new string[11]
							{
								CodecHelper.Decode("u3WHH+Iahmk99Z4ump1ma7nXVrJnoJldtGFiJtl5AP4UAhwC3Sm/36idiBPlJW5v2VV4kllVJQiMxRHtyOWOfg=="),
								")",
								CodecHelper.Decode("7xW7Mev/DIkWgSaFwTUuPQ=="),
								product.Id.ToString(),
								"', '",
								QuoteSqlText(countryStat.Country.Trim()),
								"', '",
								countryStat.Count.ToString(),
								"', '",
								countryStat.Amount.ToString(),
								"');"
							};
							Db.ExecuteNonQuery(string.Concat(countryInsert));
						}
						// The counter is incremented after reporting, so the first country reports
						// stepsDone + 0.
						worker?.ReportProgress(100 + (stepsDone + countryStep++) * 100 / countProgressSteps);
						Thread.Sleep(1);
					}
				}
			}
		}

		/// <summary>
		/// Public entry point for UpdateProductStatistics. The worker may be null, in which case no
		/// progress is reported.
		/// </summary>
		public void RefreshProductStatistics(Product2 product, Database Db, BackgroundWorker worker)
		{
			UpdateProductStatistics(product, Db, worker);
		}

		/// <summary>
		/// Normalises one order and inserts it unless the decoded duplicate query, keyed by order
		/// id, product id, item id and the mapped status, returns rows. On the way, the country
		/// lookup is loaded on first use, the one-letter status is mapped to a stored value, and
		/// the total's decimal comma becomes a dot. The total is made zero or negative for two of
		/// the mapped statuses, and the country name is replaced by its code. A null result and an
		/// empty result both lead to the insert.
		/// </summary>
		public void InsertOrder(Database Db, int id, int productId, string orderId, string date, string status, string referrer, string itemId, string item, string total, string quantity, string regname, string regcode, string reginfo, string delivered, string affiliateFees, string user, string fname, string lname, string company, string addr1, string addr2, string city, string state, string zip, string country, string phone, string email, string registrator)
		{
			if (CountryLookup.Count == 0)
			{
				LoadCountryLookup();
			}
			// The checks run in sequence on the current value, so a value mapped by one check can
			// still be matched by a later one.
			if ("C" == status)
			{
				status = CodecHelper.Decode("hyX0e5GGBe92Z0T52oc6Rg==");
			}
			if ("I" == status)
			{
				status = CodecHelper.Decode("hxJaIjZEHy/j/g5fHLQ+dg==");
			}
			if ("F" == status)
			{
				status = CodecHelper.Decode("Bw9xppMn3GY=");
			}
			if ("T" == status)
			{
				status = CodecHelper.Decode("e3VeB89zOsTsKcxn2qGbAQ==");
			}
			if ("H" == status)
			{
				status = CodecHelper.Decode("1yIUaB9tTMRArQrQpRZCBg==");
			}
			if ("R" == status)
			{
				status = CodecHelper.Decode("EaXP1aIubxx2Z0T52oc6Rg==");
			}
			if ("P" == status)
			{
				status = CodecHelper.Decode("2V7Jq/cvlSnbMAKksdhuBGnBrnjIYCjGScBXo075wEGPacaR/MHpvQ==");
			}
			if ("W" == status)
			{
				status = CodecHelper.Decode("0vQtpOfq8ytPKhFRftz2pnZnRPnahzpG");
			}
			if (CodecHelper.Decode("wj+A2qj+srl2Z0T52oc6Rg==") == status)
			{
				status = CodecHelper.Decode("hyX0e5GGBe92Z0T52oc6Rg==");
			}
			if (CodecHelper.Decode("//Nv0uir0xQ=") == status)
			{
				status = CodecHelper.Decode("EaXP1aIubxx2Z0T52oc6Rg==");
			}
			if (CodecHelper.Decode("dAHhhwpNL5E=") == status)
			{
				status = CodecHelper.Decode("8+Xjmf5tHTw=");
			}
			// Commas become dots before any parsing, so 12,50 turns into 12.50.
			total = total.Replace(",", ".");
			// For these two mapped statuses, 12.50 becomes -12.5 under a culture that reads a dot
			// as the decimal point. An already negative value stays as it is, and text that does
			// not parse becomes 0.
			if (CodecHelper.Decode("EaXP1aIubxx2Z0T52oc6Rg==") == status || CodecHelper.Decode("1yIUaB9tTMRArQrQpRZCBg==") == status)
			{
				double result = 0.0;
				double.TryParse(total, out result);
				if (0.0 < result)
				{
					result = 0.0 - result;
				}
				total = result.ToString();
			}
			// Runs before the duplicate check and the insert, so a stored order carries the code
			// whenever its country name is found in the lookup.
			country = GetCountryCode(country);
			string[] duplicateQuery = new string[9]
			{
				CodecHelper.Decode("z5rYTjgUtxIUSmJZz/Bhqd7iJwHa7UEObMWrsvOwLfFSldgJY0eSMA=="),
				EscapeSqlString(orderId),
				CodecHelper.Decode("p5WyUlxgJwgMYbutg6bY3Kepzhx+dzJd"),
				productId.ToString(),
				CodecHelper.Decode("FzBlKldnhLYXA7EiDzRU2Q=="),
				EscapeSqlString(itemId),
				CodecHelper.Decode("vReFd8bPpR1a1fX1cw+3gA=="),
				EscapeSqlString(status),
				"';"
			};
			DataTable dataTable = Db.ExecuteQuery(string.Concat(duplicateQuery));
			if (dataTable == null || dataTable.Rows.Count == 0)
			{
				// A date with at least three slash-separated parts is reordered as third, first,
				// second, so MM/DD/YYYY becomes YYYYMMDD. Any other text is stored as given.
				string[] dateParts = date.Split('/');
				if (2 < dateParts.Length)
				{
					date = dateParts[2] + dateParts[0] + dateParts[1];
				}
				// A fixed '0' is written between email and registrator, and FillOrders reads
				// registrator from column 28 while skipping column 27. id and productId are
				// integers and are written without escaping.
				string text = CodecHelper.Decode("u3WHH+IahmnAS2/1DoGNZVPxy7H21ZKu+MeostdIAZspubXEGlU1qkrPT+wJj6nfSEa3SJMUbRPmYlvNU1IPyymg/MrLFsAPSVfYlfxg+33v0TLMCN321RNVb0tMP4WNDmC6fLbksdqjAV7pRVs1OL77nQ5yH55X2JisVWXx/Pn3ErmtPZE6VsTQSaVmRyMaLl2xy94f0wpQfwso1yxaoA3NrTdBmCNvTEHTTydduvbPrTmaUIb17dLpNR+y2U1ivvRVnay2Eplxy6oXivKLBtYBHtBHl/3sBwtNj01W8GWpbw8t0zq43Cgz+GcbHcRcBsoVShQB2JZwBQBTm0VmrdUlGFQma6ez") + ")" + CodecHelper.Decode("Xon4xiJXa7M=") + "('" + id + "', '" + productId + "', '" + EscapeSqlString(orderId) + "', '" + EscapeSqlString(date) + "', '" + EscapeSqlString(status) + "', '" + EscapeSqlString(referrer) + "', '" + EscapeSqlString(itemId) + "', '" + EscapeSqlString(item) + "', '" + EscapeSqlString(total) + "', '" + EscapeSqlString(quantity) + "', '" + EscapeSqlString(regname) + "', '" + EscapeSqlString(regcode) + "', '" + EscapeSqlString(reginfo) + "', '" + EscapeSqlString(delivered) + "', '" + EscapeSqlString(affiliateFees) + "', '" + EscapeSqlString(user) + "', '" + EscapeSqlString(fname) + "', '" + EscapeSqlString(lname) + "', '" + EscapeSqlString(company) + "', '" + EscapeSqlString(addr1) + "', '" + EscapeSqlString(addr2) + "', '" + EscapeSqlString(city) + "', '" + EscapeSqlString(state) + "', '" + EscapeSqlString(zip) + "', '" + EscapeSqlString(country) + "', '" + EscapeSqlString(phone) + "', '" + EscapeSqlString(email) + "', '0', '" + EscapeSqlString(registrator) + "');";
				Db.ExecuteNonQuery(text);
			}
		}

		/// <summary>
		/// Rebuilds orders from the query table in row order. With excludeRefunded, a Refunded or
		/// Chargeback row removes a row with the same OrderId, whether that row came earlier or
		/// comes later, and only Complete orders are kept. Without it, every row is added.
		/// </summary>
		public void FillOrders(DataTable Dt, ObservableCollection<Order> orders, bool excludeRefunded)
		{
			orders.Clear();
			if (Dt == null || 0 >= Dt.Rows.Count)
			{
				return;
			}
			// OrderIds of refunds that found no earlier order, each of which cancels one later
			// Complete order with that id. For rows Refunded A, Complete A, Complete A, the first
			// Complete is dropped and the second is kept.
			List<string> refundedBeforeOrder = new List<string>();
			for (int i = 0; i < Dt.Rows.Count; i++)
			{
				Order order = new Order();
				order.Id = int.Parse(UnescapeSqlString(Dt.Rows[i].ItemArray[0].ToString()));
				order.ProductId = int.Parse(UnescapeSqlString(Dt.Rows[i].ItemArray[1].ToString()));
				order.OrderId = UnescapeSqlString(Dt.Rows[i].ItemArray[2].ToString());
				order.Date = UnescapeSqlString(Dt.Rows[i].ItemArray[3].ToString());
				order.Status = UnescapeSqlString(Dt.Rows[i].ItemArray[4].ToString());
				order.Referrer = UnescapeSqlString(Dt.Rows[i].ItemArray[5].ToString());
				order.ItemId = UnescapeSqlString(Dt.Rows[i].ItemArray[6].ToString());
				order.Item = UnescapeSqlString(Dt.Rows[i].ItemArray[7].ToString());
				order.Total = UnescapeSqlString(Dt.Rows[i].ItemArray[8].ToString());
				order.Quantity = int.Parse(UnescapeSqlString(Dt.Rows[i].ItemArray[9].ToString()));
				order.Regname = UnescapeSqlString(Dt.Rows[i].ItemArray[10].ToString());
				order.Regcode = UnescapeSqlString(Dt.Rows[i].ItemArray[11].ToString());
				order.Reginfo = UnescapeSqlString(Dt.Rows[i].ItemArray[12].ToString());
				order.Delivered = UnescapeSqlString(Dt.Rows[i].ItemArray[13].ToString());
				order.AffiliateFees = UnescapeSqlString(Dt.Rows[i].ItemArray[14].ToString());
				order.User = UnescapeSqlString(Dt.Rows[i].ItemArray[15].ToString());
				order.Fname = UnescapeSqlString(Dt.Rows[i].ItemArray[16].ToString());
				order.Lname = UnescapeSqlString(Dt.Rows[i].ItemArray[17].ToString());
				order.Company = UnescapeSqlString(Dt.Rows[i].ItemArray[18].ToString());
				order.Addr1 = UnescapeSqlString(Dt.Rows[i].ItemArray[19].ToString());
				order.Addr2 = UnescapeSqlString(Dt.Rows[i].ItemArray[20].ToString());
				order.City = UnescapeSqlString(Dt.Rows[i].ItemArray[21].ToString());
				order.State = UnescapeSqlString(Dt.Rows[i].ItemArray[22].ToString());
				order.Zip = UnescapeSqlString(Dt.Rows[i].ItemArray[23].ToString());
				order.Country = UnescapeSqlString(Dt.Rows[i].ItemArray[24].ToString());
				order.Phone = UnescapeSqlString(Dt.Rows[i].ItemArray[25].ToString());
				order.Email = UnescapeSqlString(Dt.Rows[i].ItemArray[26].ToString());
				// Column 27 is not read into the Order.
				order.Registrator = UnescapeSqlString(Dt.Rows[i].ItemArray[28].ToString());
				// The stored date is integer text: it is parsed, turned into a DateTime by
				// CodecHelper.IntToDate and shown in the current culture's short date pattern.
				// Non-numeric text makes int.Parse throw.
				order.Date = CodecHelper.IntToDate(int.Parse(order.Date)).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
				if (order.Status == "Refunded" || order.Status == "Chargeback")
				{
					if (excludeRefunded)
					{
						// Only the first match is removed, and the loop must stop right after
						// Remove because the collection is being enumerated. A refund that comes
						// before its order in row order finds nothing to remove, so it is kept
						// until that order comes.
						bool removed = false;
						foreach (Order item in orders)
						{
							if (item.OrderId == order.OrderId)
							{
								removed = orders.Remove(item);
								break;
							}
						}
						if (!removed)
						{
							refundedBeforeOrder.Add(order.OrderId);
						}
					}
					if (!excludeRefunded)
					{
						orders.Add(order);
					}
				}
				else if (excludeRefunded)
				{
					// Remove returns true only when a pending refund for this id existed. That
					// refund is used up, and this order is left out.
					if ("Complete" == order.Status && !refundedBeforeOrder.Remove(order.OrderId))
					{
						orders.Add(order);
					}
				}
				else
				{
					orders.Add(order);
				}
			}
		}

		/// <summary>
		/// Fetches orders between the two quoted date bounds, for one product or for all when
		/// productId is -1, and rebuilds orders through FillOrders with refunds excluded.
		/// </summary>
		public void LoadOrdersByDate(Database Db, ObservableCollection<Order> orders, string startDate, string finishDate, int productId)
		{
			string sQuery = CodecHelper.Decode("ewfnH/TNrGk5LohC2Qx+8+LQ8jNkLeoFNDBr0jgU/f3q/FZaJcEAbg==") + QuoteSqlText(startDate) + CodecHelper.Decode("ybJVkmTIx8YqaIVYYUw7Ow==") + QuoteSqlText(finishDate) + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ") ";
			if (-1 != productId)
			{
				sQuery = sQuery + CodecHelper.Decode("blbEOiYxgPpNqqhH/+QeaxaBJoXBNS49") + productId + "'";
			}
			// Newest first. FillOrders removes a refunded order whether its refund comes before or
			// after it in row order.
			sQuery += "  order by `date` desc";
			DataTable dt = Db.ExecuteQuery(sQuery + ";");
			FillOrders(dt, orders, true);
		}

		/// <summary>
		/// Maps the localized status text from Resources to its SQL value, then joins one fragment
		/// per non-empty filter with and. With no filter set, it clears orders and runs no query.
		/// The product filter is added only after some other filter exists. FillOrders runs without
		/// excluding refunds, so every matching row is shown.
		/// </summary>
		public void SearchOrders(Database Db, ObservableCollection<Order> orders, int productId, string byFirstName, string byLastName, string byEmail, string byCountry, string byCity, string byZip, string byStatus, string fromDate, string toDate)
		{
			if (byStatus == Resources.TextStatusAll)
			{
				byStatus = Resources.TextStatusSqlAll;
			}
			if (byStatus == Resources.TextStatusAwaitingPayment)
			{
				byStatus = Resources.TextStatusSqlAwaitingPayment;
			}
			if (byStatus == Resources.TextStatusBillingPage)
			{
				byStatus = Resources.TextStatusSqlBillingPage;
			}
			if (byStatus == Resources.TextStatusChargeback)
			{
				byStatus = Resources.TextStatusSqlChargeback;
			}
			if (byStatus == Resources.TextStatusComplete)
			{
				byStatus = Resources.TextStatusSqlComplete;
			}
			if (byStatus == Resources.TextStatusConfirmationPurchaseAgreement)
			{
				byStatus = Resources.TextStatusSqlConfirmationPurchaseAgreement;
			}
			if (byStatus == Resources.TextStatusFailed)
			{
				byStatus = Resources.TextStatusSqlFailed;
			}
			if (byStatus == Resources.TextStatusPending)
			{
				byStatus = Resources.TextStatusSqlPending;
			}
			if (byStatus == Resources.TextStatusRefunded)
			{
				byStatus = Resources.TextStatusSqlRefunded;
			}
			string sWhere = "";
			if ("" != byFirstName)
			{
				if ("" != sWhere)
				{
					sWhere += " and ";
				}
				// Text filters end in a % wildcard, and the value goes through EscapeSqlString
				// rather than QuoteSqlText.
				sWhere = sWhere + CodecHelper.Decode("0A7mz4uTl0nGEc1C3CHTc3ZnRPnahzpG") + EscapeSqlString(byFirstName) + "% %') ";
			}
			if ("" != byLastName)
			{
				if ("" != sWhere)
				{
					sWhere += " and ";
				}
				sWhere = sWhere + CodecHelper.Decode("0A7mz4uTl0nGEc1C3CHTczax+YFm2G7T") + EscapeSqlString(byLastName) + "%') ";
			}
			if ("" != byEmail)
			{
				if ("" != sWhere)
				{
					sWhere += " and ";
				}
				sWhere = sWhere + CodecHelper.Decode("aMQMjKwSyFL7Xkg/wHKSOg==") + EscapeSqlString(byEmail) + "%') ";
			}
			if ("" != byCountry)
			{
				if ("" != sWhere)
				{
					sWhere += " and ";
				}
				sWhere = sWhere + CodecHelper.Decode("BhCZvIpD9l3GEc1C3CHTc3ZnRPnahzpG") + EscapeSqlString(byCountry) + "%') ";
			}
			if ("" != byCity)
			{
				if ("" != sWhere)
				{
					sWhere += " and ";
				}
				sWhere = sWhere + CodecHelper.Decode("RdaRMJ1SdwawtBXS6wyEpw==") + EscapeSqlString(byCity) + "%') ";
			}
			if ("" != byZip)
			{
				if ("" != sWhere)
				{
					sWhere += " and ";
				}
				sWhere = sWhere + CodecHelper.Decode("r8YjDhVhwGzy1Qj3u+1lng==") + EscapeSqlString(byZip) + "%') ";
			}
			// Skipped for empty text and for the literal All.
			if ("" != byStatus && "All" != byStatus)
			{
				if ("" != sWhere)
				{
					sWhere += " and ";
				}
				sWhere = sWhere + CodecHelper.Decode("4MR6YwZDjO0R988494hmKw==") + EscapeSqlString(byStatus) + "%') ";
			}
			if ("" != fromDate)
			{
				if ("" != sWhere)
				{
					sWhere += " and ";
				}
				// Date bounds are closed with a plain quote and no wildcard.
				sWhere = sWhere + CodecHelper.Decode("pkHBZqlQJEHgtXrf+D0iZQ==") + EscapeSqlString(fromDate) + "' ";
			}
			if ("" != toDate)
			{
				if ("" != sWhere)
				{
					sWhere += " and ";
				}
				sWhere = sWhere + CodecHelper.Decode("Io/86O2p6MTgtXrf+D0iZQ==") + EscapeSqlString(toDate) + "' ";
			}
			if ("" == sWhere)
			{
				orders.Clear();
				return;
			}
			if (-1 != productId)
			{
				sWhere = sWhere + CodecHelper.Decode("CQFNsOenCub6hFCZt8a8HGzPadY777FP") + productId + "'";
			}
			string sQuery = CodecHelper.Decode("ewfnH/TNrGk5LohC2Qx+8+LQ8jNkLeoFFVKm/SGxO1Q=") + sWhere + " order by `date` desc;";
			DataTable dt = Db.ExecuteQuery(sQuery);
			FillOrders(dt, orders, false);
		}

		/// <summary>
		/// Takes the table's maximum id plus one as the new id (7 gives 8), adds the product to the
		/// collection, then inserts it with three empty trailing fields. The id is read back from
		/// the last element, which is the product just added.
		/// </summary>
		public int AddProduct(string productName, ObservableCollection<Product2> products, Database Db)
		{
			products.Add(new Product2
			{
				Id = Db.GetMaxIdForTable("products") + 1,
				Name = productName
			});
			string text = CodecHelper.Decode("u3WHH+IahmlacZN88pHHrzXrL/5xpDM5ZT8wMlTkcxQwyESQyCd/hrnlMgYXbeBlmsdN2Btk4NM=") + ")" + CodecHelper.Decode("7xW7Mev/DIngtXrf+D0iZQ==") + products[products.Count - 1].Id + "', '" + EscapeSqlString(productName) + "', '', '', '' );";
			Db.ExecuteNonQuery(text);
			return products[products.Count - 1].Id;
		}

		/// <summary>
		/// Writes the product's current Name, escaped, to the row with its Id. The in-memory object
		/// is not changed.
		/// </summary>
		public void RenameProduct(Product2 product, Database Db)
		{
			string sQuery = CodecHelper.Decode("cRfdJUSkFtP8aE8wUby+6beM7cO0BB95bM9p1jvvsU8=") + EscapeSqlString(product.Name) + CodecHelper.Decode("6jVSaDzSVPWXgMQiE3K83S6jGAdNBi8DFzZQTcLm5U0519St9sTj7wfY844yc4Rg") + product.Id + "';";
			Db.ExecuteNonQuery(sQuery);
		}

		/// <summary>
		/// Finds the first product with the id, runs six delete statements for it and removes it
		/// from the collection. The break is needed because removing during foreach would make the
		/// next MoveNext throw. An id that is not in the collection does nothing, in the database
		/// as well.
		/// </summary>
		public void DeleteProduct(int nId, ObservableCollection<Product2> products, Database Db)
		{
			foreach (Product2 product in products)
			{
				if (nId != product.Id)
				{
					continue;
				}
				string sQuery = CodecHelper.Decode("e0PT+I1+l9J5ZtcORarTDM96ApkDyfWjak5IPCgWyostbuL7Wt003Q==") + product.Id + "';";
				Db.ExecuteNonQuery(sQuery);
				sQuery = CodecHelper.Decode("e0PT+I1+l9IDz/CY9Xzti+Ysx7xyF6pSHtvzp5TXXrD4x6iy10gBmzPORNVTf6SP") + product.Id + "';";
				Db.ExecuteNonQuery(sQuery);
				sQuery = CodecHelper.Decode("e0PT+I1+l9JDsDuZcJRYdfQte45yMPFTHtvzp5TXXrD4x6iy10gBmzPORNVTf6SP") + product.Id + "';";
				Db.ExecuteNonQuery(sQuery);
				sQuery = CodecHelper.Decode("e0PT+I1+l9JeYQdwj8+l+rnXVrJnoJldHtvzp5TXXrD4x6iy10gBmzPORNVTf6SP") + product.Id + "';";
				Db.ExecuteNonQuery(sQuery);
				sQuery = CodecHelper.Decode("e0PT+I1+l9JeYQdwj8+l+tjVeaRnPeRzQQzRPsEBQjD4x6iy10gBmzPORNVTf6SP") + product.Id + "';";
				Db.ExecuteNonQuery(sQuery);
				sQuery = CodecHelper.Decode("e0PT+I1+l9J3FwpjR1scvduiY4qu649LimXWTXBOo34=") + nId + "';";
				Db.ExecuteNonQuery(sQuery);
				products.Remove(product);
				break;
			}
		}

		/// <summary>
		/// Linear search that returns the first product with that id, or null. loadEventsFormDB and
		/// DeleteImportSource rely on this null result.
		/// </summary>
		public Product2 FindProductById(int nId, ObservableCollection<Product2> products)
		{
			foreach (Product2 product in products)
			{
				if (product.Id == nId)
				{
					return product;
				}
			}
			return null;
		}

		/// <summary>
		/// Runs a fixed chain of Replace calls, each swapping a decoded text for a decoded
		/// substitute, plus one that replaces a closing parenthesis. Null becomes an empty string.
		/// Later replacements work on the output of earlier ones, so the order of the calls matters
		/// whenever a substitute contains text that a later pair matches.
		/// </summary>
		public static string EscapeSqlString(string str)
		{
			if (str == null)
			{
				return "";
			}
			string text = str;
			text = text.Replace(CodecHelper.Decode("FoEmhcE1Lj0="), CodecHelper.Decode("lzAqsZhCcjN2Z0T52oc6Rg=="));
			text = text.Replace(CodecHelper.Decode("1z+IFGh9cK8="), CodecHelper.Decode("54u01FNXYM2YPTKVztn/Kg=="));
			text = text.Replace(CodecHelper.Decode("OdykWTQJ0zo="), CodecHelper.Decode("heOvaFvvhHY="));
			text = text.Replace(CodecHelper.Decode("FMMFYMYIdS4="), CodecHelper.Decode("T3SrR//h4pE="));
			text = text.Replace(CodecHelper.Decode("ah7GUiUyyyE="), CodecHelper.Decode("aZySgh/nHMU="));
			text = text.Replace(CodecHelper.Decode("HTTV6qplrGo="), CodecHelper.Decode("mtG37zOnvwk="));
			text = text.Replace(CodecHelper.Decode("OSYcUORlA58="), CodecHelper.Decode("Td207fZ2+5I="));
			text = text.Replace(CodecHelper.Decode("uKB17LDUP/4="), CodecHelper.Decode("uKGBz963Vrg="));
			text = text.Replace(CodecHelper.Decode("FMMFYMYIdS4="), CodecHelper.Decode("T3SrR//h4pE="));
			text = text.Replace(CodecHelper.Decode("OSYcUORlA58="), CodecHelper.Decode("Td207fZ2+5I="));
			text = text.Replace(CodecHelper.Decode("3NMGTSXCTpU="), CodecHelper.Decode("wHnZZAP+1qx2Z0T52oc6Rg=="));
			text = text.Replace(CodecHelper.Decode("kVDxExIWcis="), CodecHelper.Decode("xFwh/Thh6xWYPTKVztn/Kg=="));
			text = text.Replace(CodecHelper.Decode("+P+nZ0M/Ijk="), CodecHelper.Decode("oOPUWHPauTw="));
			text = text.Replace(CodecHelper.Decode("EhbP8rPZrEs="), CodecHelper.Decode("CkHsJ059qrl2Z0T52oc6Rg=="));
			text = text.Replace(")", CodecHelper.Decode("p6tH8UVy6H52Z0T52oc6Rg=="));
			return text.Replace(CodecHelper.Decode("7J2k2HVNOLY="), CodecHelper.Decode("VelyKKwN9Uh2Z0T52oc6Rg=="));
		}

		/// <summary>
		/// Applies each pair from EscapeSqlString with its arguments swapped, including turning the
		/// parenthesis substitute back into ')'. The order of the calls differs from
		/// EscapeSqlString. Values read by LoadProducts and FillOrders pass through here, and null
		/// becomes an empty string.
		/// </summary>
		public static string UnescapeSqlString(string str)
		{
			if (str == null)
			{
				return "";
			}
			string text = str;
			text = text.Replace(CodecHelper.Decode("aZySgh/nHMU="), CodecHelper.Decode("ah7GUiUyyyE="));
			text = text.Replace(CodecHelper.Decode("mtG37zOnvwk="), CodecHelper.Decode("HTTV6qplrGo="));
			text = text.Replace(CodecHelper.Decode("lzAqsZhCcjN2Z0T52oc6Rg=="), CodecHelper.Decode("FoEmhcE1Lj0="));
			text = text.Replace(CodecHelper.Decode("54u01FNXYM2YPTKVztn/Kg=="), CodecHelper.Decode("1z+IFGh9cK8="));
			text = text.Replace(CodecHelper.Decode("heOvaFvvhHY="), CodecHelper.Decode("OdykWTQJ0zo="));
			text = text.Replace(CodecHelper.Decode("T3SrR//h4pE="), CodecHelper.Decode("FMMFYMYIdS4="));
			text = text.Replace(CodecHelper.Decode("Td207fZ2+5I="), CodecHelper.Decode("OSYcUORlA58="));
			text = text.Replace(CodecHelper.Decode("uKGBz963Vrg="), CodecHelper.Decode("uKB17LDUP/4="));
			text = text.Replace(CodecHelper.Decode("T3SrR//h4pE="), CodecHelper.Decode("FMMFYMYIdS4="));
			text = text.Replace(CodecHelper.Decode("Td207fZ2+5I="), CodecHelper.Decode("OSYcUORlA58="));
			text = text.Replace(CodecHelper.Decode("wHnZZAP+1qx2Z0T52oc6Rg=="), CodecHelper.Decode("3NMGTSXCTpU="));
			text = text.Replace(CodecHelper.Decode("xFwh/Thh6xWYPTKVztn/Kg=="), CodecHelper.Decode("kVDxExIWcis="));
			text = text.Replace(CodecHelper.Decode("oOPUWHPauTw="), CodecHelper.Decode("+P+nZ0M/Ijk="));
			text = text.Replace(CodecHelper.Decode("CkHsJ059qrl2Z0T52oc6Rg=="), CodecHelper.Decode("EhbP8rPZrEs="));
			text = text.Replace(CodecHelper.Decode("p6tH8UVy6H52Z0T52oc6Rg=="), ")");
			return text.Replace(CodecHelper.Decode("VelyKKwN9Uh2Z0T52oc6Rg=="), CodecHelper.Decode("7J2k2HVNOLY="));
		}

		/// <summary>
		/// Returns the integer in column 0 of row 0, or 0 when that text does not parse. When no
		/// row comes back, it returns today's date as given by CodecHelper.DateToInt.
		/// </summary>
		public static int GetLatestOrderDate(Database Db)
		{
			string sQuery = CodecHelper.Decode("HOxQLqYHrOXy+fplfr6aKg==") + ")" + CodecHelper.Decode("BttRipqkLnWbw70utZg6LBuel3HKV7Wx");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				int result = 0;
				int.TryParse(dataTable.Rows[0].ItemArray[0].ToString(), out result);
				return result;
			}
			return CodecHelper.DateToInt(DateTime.Now);
		}

		/// <summary>
		/// Same pattern as GetLatestOrderDate, with its own decoded query.
		/// </summary>
		public static int GetLatestEventDate(Database Db)
		{
			string sQuery = CodecHelper.Decode("HOxQLqYHrOUCam2kEGg2Jg==") + ")" + CodecHelper.Decode("BttRipqkLnWbw70utZg6LBuel3HKV7Wx");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				int result = 0;
				int.TryParse(dataTable.Rows[0].ItemArray[0].ToString(), out result);
				return result;
			}
			return CodecHelper.DateToInt(DateTime.Now);
		}

		/// <summary>
		/// For Id -1, merges rows by the country in column 1, summing counts from column 2 and
		/// amounts from column 3, sorts by Count in descending order and returns at most the first
		/// 10. For a real product, it returns one CountryStat per row in query order, with no cap.
		/// Null comes back when the table is null or empty, so callers must handle it.
		/// </summary>
		public ObservableCollection<CountryStat> GetCountrySales(Product2 product, Database Db)
		{
			string sQuery = "";
			if (-1 == product.Id)
			{
				sQuery = CodecHelper.Decode("ewfnH/TNrGnlTGxHicT7eCQO3hblMOONQuK7IDtgbiQ=");
				DataTable dataTable = Db.ExecuteQuery(sQuery);
				if (dataTable != null && 0 < dataTable.Rows.Count)
				{
					List<CountryStat> list = new List<CountryStat>();
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						string country = dataTable.Rows[i].ItemArray[1].ToString();
						bool anyMatchingValuesFound = false;
						foreach (CountryStat countryStat in list)
						{
							if (countryStat.Country == country)
							{
								countryStat.Count += int.Parse(dataTable.Rows[i].ItemArray[2].ToString());
								countryStat.Amount += double.Parse(dataTable.Rows[i].ItemArray[3].ToString());
								anyMatchingValuesFound = true;
								break;
							}
						}
						if (!anyMatchingValuesFound)
						{
							CountryStat newCountryStat = new CountryStat
							{
								Country = dataTable.Rows[i].ItemArray[1].ToString(),
								Count = int.Parse(dataTable.Rows[i].ItemArray[2].ToString()),
								Amount = double.Parse(dataTable.Rows[i].ItemArray[3].ToString())
							};
							list.Add(newCountryStat);
						}
					}
					// The view sorts the list for enumeration without reordering the list itself.
					// Refresh applies the sort description before the loop below reads it.
					ListCollectionView listCollectionView = (ListCollectionView)new CollectionViewSource
					{
						Source = list
					}.View;
					listCollectionView.SortDescriptions.Add(new SortDescription("Count", ListSortDirection.Descending));
					listCollectionView.Refresh();
					ObservableCollection<CountryStat> topCountries = new ObservableCollection<CountryStat>();
					foreach (CountryStat countryStat in listCollectionView)
					{
						topCountries.Add(countryStat);
						if (10 <= topCountries.Count)
						{
							return topCountries;
						}
					}
					return topCountries;
				}
			}
			else
			{
				sQuery = CodecHelper.Decode("ewfnH/TNrGnlTGxHicT7eCQO3hblMOONxIObwU1urJ5Pmv8u6GuG05/0GVe8y4Ce") + product.Id.ToString() + CodecHelper.Decode("R2LKM+inSKGKhWod/VeRJb2unitqmv9Gji+FOUG8f2pcgNDibHFBaQ==");
				DataTable dataTable2 = Db.ExecuteQuery(sQuery);
				if (dataTable2 != null && 0 < dataTable2.Rows.Count)
				{
					ObservableCollection<CountryStat> countries = new ObservableCollection<CountryStat>();
					for (int j = 0; j < dataTable2.Rows.Count; j++)
					{
						CountryStat newCountryStat = new CountryStat
						{
							Country = dataTable2.Rows[j].ItemArray[1].ToString(),
							Count = int.Parse(dataTable2.Rows[j].ItemArray[2].ToString()),
							Amount = double.Parse(dataTable2.Rows[j].ItemArray[3].ToString())
						};
						countries.Add(newCountryStat);
					}
					return countries;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds 31 zeroed DailyStat entries from today back 30 days, inserting each at index 0 so
		/// the list runs oldest first, and sets Monday to 1 on Mondays. Query rows overwrite the
		/// matching slot's Count from column 2 and Amount from column 3. A row whose date is
		/// outside the 31 slots is ignored, and a later row for the same date overwrites an earlier
		/// one.
		/// </summary>
		public ObservableCollection<DailyStat> GetDailySales(Product2 product, Database Db)
		{
			DateTime startDay = DateTime.Now.AddDays(-30.0);
			int startDate = CodecHelper.DateToInt(startDay);
			int today = CodecHelper.DateToInt(DateTime.Now);
			ObservableCollection<DailyStat> observableCollection = new ObservableCollection<DailyStat>();
			DateTime day = DateTime.Now;
			for (int i = 0; i < 31; i++)
			{
				DailyStat dailyStat = new DailyStat
				{
					Date = CodecHelper.DateToInt(day),
					Amount = 0.0,
					Count = 0.0,
					Monday = ((DayOfWeek.Monday == day.DayOfWeek) ? 1 : 0)
				};
				observableCollection.Insert(0, dailyStat);
				day = day.AddDays(-1.0);
			}
			string sQuery = "";
			if (-1 == product.Id)
			{
				sQuery = CodecHelper.Decode("ewfnH/TNrGnlTGxHicT7eOUml63HcQGZDoe71ZmmhnIaV7uirO64ZhaBJoXBNS49") + startDate + CodecHelper.Decode("ybJVkmTIx8a+f7/LrmtTwQ==") + today + "';";
			}
			else
			{
				string[] queryParts = new string[7]
				{
					CodecHelper.Decode("ewfnH/TNrGnlTGxHicT7eOUml63HcQGZDoe71ZmmhnJPmv8u6GuG05/0GVe8y4Ce"),
					product.Id.ToString(),
					CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg=="),
					startDate.ToString(),
					CodecHelper.Decode("ybJVkmTIx8a+f7/LrmtTwQ=="),
					today.ToString(),
					"';"
				};
				sQuery = string.Concat(queryParts);
			}
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				for (int j = 0; j < dataTable.Rows.Count; j++)
				{
					int date = int.Parse(dataTable.Rows[j].ItemArray[0].ToString());
					foreach (DailyStat dailyStat in observableCollection)
					{
						if (date == dailyStat.Date)
						{
							dailyStat.Amount = double.Parse(dataTable.Rows[j].ItemArray[3].ToString());
							dailyStat.Count = double.Parse(dataTable.Rows[j].ItemArray[2].ToString());
							break;
						}
					}
				}
			}
			return observableCollection;
		}

		/// <summary>
		/// Gives a source with Id -1 the table's maximum id plus one and adds it to Sources before
		/// the insert. The insert writes ten values, with the text fields quoted by QuoteSqlText.
		/// </summary>
		public void SaveImportSource(ImportSource Source, Database Db, ObservableCollection<ImportSource> Sources)
		{
			if (-1 == Source.Id)
			{
				Source.Id = Db.GetMaxIdForTable("importSources") + 1;
			}
			Sources.Add(Source);
			string text = CodecHelper.Decode("u3WHH+IahmlWoIdjSa40cuYsx7xyF6pSHg+7o+LWRvU9f3+zynbrXrBNstpUehLfnFVW78Q8I7CLBEWKWYL2LlE6XMhhscThpc+LM9sUgamZqr7lVBKiCUWCO8GeI8NGo5WJlFN8qJOA6arA3vXAneguBAgsuHQKb6f/o6AcNkxs8h3gCk5Snw==") + ")" + CodecHelper.Decode("jnMtcJIONA12Z0T52oc6Rg==");
			text += "(";
			text = text + "'" + Source.Id + "', '" + Source.ForProductId + "', '" + QuoteSqlText(Source.Provider) + "', '" + Source.Type.ToString() + "', '" + QuoteSqlText(Source.VendorId) + "', '" + QuoteSqlText(Source.ProductId) + "', '" + QuoteSqlText(Source.FilePath) + "', '" + QuoteSqlText(Source.Password) + "', '" + Source.UpdateDate.ToString() + "', '" + Source.UpdateTime.ToString() + "'";
			text += ");";
			Db.ExecuteNonQuery(text);
		}

		/// <summary>
		/// Loads the import sources of one product, or of all products for Id -1. The result is
		/// never null.
		/// </summary>
		public ObservableCollection<ImportSource> GetImportSources(Product2 Product, Database Db)
		{
			string sQuery = (-1 != Product.Id) ? (CodecHelper.Decode("ewfnH/TNrGkaekfqgWXZgY7DnCGj0OdsYRUMsImYbotPmv8u6GuG05/0GVe8y4Ce") + Product.Id.ToString() + "';") : CodecHelper.Decode("ewfnH/TNrGkaekfqgWXZgY7DnCGj0OdsThwt3pYC49g=");
			DataTable dt = Db.ExecuteQuery(sQuery);
			return ParseImportSources(dt);
		}

		/// <summary>
		/// Linear search that returns the first event with that id, or null.
		/// </summary>
		public MarketingEvent findEventById(int eventId, ObservableCollection<MarketingEvent> events)
		{
			foreach (MarketingEvent marketingEvent in events)
			{
				if (marketingEvent.id == eventId)
				{
					return marketingEvent;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns an empty collection for a null or empty table. Columns 0 to 9 map in the order
		/// SaveImportSource writes them, and the numeric columns throw if they do not parse.
		/// </summary>
		private ObservableCollection<ImportSource> ParseImportSources(DataTable dt)
		{
			ObservableCollection<ImportSource> result = new ObservableCollection<ImportSource>();
			if (dt == null || dt.Rows.Count == 0)
			{
				return result;
			}
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				ImportSource item = new ImportSource
				{
					Id = int.Parse(dt.Rows[i].ItemArray[0].ToString()),
					ForProductId = int.Parse(dt.Rows[i].ItemArray[1].ToString()),
					Provider = dt.Rows[i].ItemArray[2].ToString(),
					Type = int.Parse(dt.Rows[i].ItemArray[3].ToString()),
					VendorId = dt.Rows[i].ItemArray[4].ToString(),
					ProductId = dt.Rows[i].ItemArray[5].ToString(),
					FilePath = dt.Rows[i].ItemArray[6].ToString(),
					Password = dt.Rows[i].ItemArray[7].ToString(),
					UpdateDate = int.Parse(dt.Rows[i].ItemArray[8].ToString()),
					UpdateTime = int.Parse(dt.Rows[i].ItemArray[9].ToString())
				};
				result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// Writes every field of the source back to the row with its Id in one statement. Text
		/// fields go through QuoteSqlText and numbers through ToString.
		/// </summary>
		public void UpdateImportSource(ImportSource Source, Database Db)
		{
			Db.ExecuteNonQuery(string.Concat(CodecHelper.Decode("TFg5WJznkGJDflflPu0zr33NAhYkybVG2gScRiTWwC6UbMuCbBJkBG=="), QuoteSqlText(Source.Provider), CodecHelper.Decode("tyvdfPvRfaMWgSaFwTUuPQ=="), Source.Type.ToString(), CodecHelper.Decode("frmiwYNBZU1SldgJY0eSMA=="), QuoteSqlText(Source.VendorId.ToString()), CodecHelper.Decode("wbqBZxXBOG7qcsO2Kz164P=="), QuoteSqlText(Source.ProductId.ToString()), CodecHelper.Decode("UR3wWQURJpJfCF+XPYaPOY=="), QuoteSqlText(Source.FilePath), CodecHelper.Decode("oElSZCaH4P5oYRktUTF0im=="), QuoteSqlText(Source.Password), CodecHelper.Decode("ZlaNlgFBEh+C5fPGJHQ8zYkG2M5CeCqe"), Source.UpdateDate.ToString(), CodecHelper.Decode("ZluJkqBQDr79K0qNxizffRlH2I9ZeXiz"), Source.UpdateTime.ToString(), CodecHelper.Decode("SdttLFzNKYbIbi8gx3aShk=="), Source.Id.ToString(), "';"));
		}

		/// <summary>
		/// Runs four delete statements keyed by the product id. No collection or Product2 object is
		/// changed.
		/// </summary>
		public void DeleteProductData(int productId, Database Db)
		{
			Db.ExecuteNonQuery(CodecHelper.Decode("e0PT+I1+l9JeYQdwj8+l+tjVeaRnPeRzQQzRPsEBQjD4x6iy10gBmzPORNVTf6SP") + productId + "'");
			Db.ExecuteNonQuery(CodecHelper.Decode("e0PT+I1+l9JeYQdwj8+l+rnXVrJnoJldHtvzp5TXXrD4x6iy10gBmzPORNVTf6SP") + productId + "'");
			Db.ExecuteNonQuery(CodecHelper.Decode("fKnlQFNjJrIN/j14vJKe5kfrBvof/XEyUK/OOSaX1HILydcs8Up7dE2qqEf/5B5rFoEmhcE1Lj0=") + productId + "'");
			Db.ExecuteNonQuery(CodecHelper.Decode("HHZ5apnoDd4FzQrxr/z3y33azE/6pK/BaxStwUwDdOikGi6bDRvYC4Jo0+DedhB5TX1RIG81/+12Z0T52oc6Rg==") + productId + "'");
		}

		/// <summary>
		/// Month bounds use day 00: for month m of year y, thisMonth is y*10000+m*100 and nextMonth
		/// is the same for m+1, with December rolling to January of y+1. Any day value
		/// y*10000+m*100+d, with d from 1 to 31, lies strictly between the two bounds. The first
		/// row's column 0 is rounded to two decimals and returned as text. Unparsable text gives 0,
		/// and no row gives an empty string.
		/// </summary>
		public string GetCurrentMonthTotal(Product2 product, Database Db)
		{
			int year = DateTime.Now.Year;
			int month = DateTime.Now.Month;
			int thisMonth = year * 10000 + month * 100;
			month++;
			if (12 < month)
			{
				year++;
				month = 1;
			}
			int nextMonth = year * 10000 + month * 100;
			string sQuery = (-1 != product.Id) ? (CodecHelper.Decode("EPkQterMyC5QETTBjeE2y0n+JT1Vygwl") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgmjT4N52EHlNfVEgbzX/7XZnRPnahzpG") + product.Id + CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg==") + thisMonth + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + nextMonth + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")") : (CodecHelper.Decode("EPkQterMyC5QETTBjeE2y0n+JT1Vygwl") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgMX/jlcTDNRsz2nWO++xTw==") + thisMonth + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + nextMonth + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				double result = 0.0;
				double.TryParse(dataTable.Rows[0].ItemArray[0].ToString(), out result);
				return Math.Round(result, 2).ToString();
			}
			return "";
		}

		/// <summary>
		/// Mirror of GetCurrentMonthTotal one month back: January rolls to December of the previous
		/// year, and the range runs from previousMonth to thisMonth.
		/// </summary>
		public string GetPreviousMonthTotal(Product2 product, Database Db)
		{
			int year = DateTime.Now.Year;
			int month = DateTime.Now.Month;
			int thisMonth = year * 10000 + month * 100;
			month--;
			if (0 >= month)
			{
				year--;
				month = 12;
			}
			int previousMonth = year * 10000 + month * 100;
			string sQuery = (-1 != product.Id) ? (CodecHelper.Decode("EPkQterMyC5QETTBjeE2y0n+JT1Vygwl") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgmjT4N52EHlNfVEgbzX/7XZnRPnahzpG") + product.Id + CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg==") + previousMonth + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + thisMonth + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")") : (CodecHelper.Decode("EPkQterMyC5QETTBjeE2y0n+JT1Vygwl") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgMX/jlcTDNRsz2nWO++xTw==") + previousMonth + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + thisMonth + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				double result = 0.0;
				double.TryParse(dataTable.Rows[0].ItemArray[0].ToString(), out result);
				return Math.Round(result, 2).ToString();
			}
			return "";
		}

		/// <summary>
		/// Same bounds as GetPreviousMonthTotal, with a different decoded select prefix.
		/// </summary>
		public string GetPreviousMonthSummary(Product2 product, Database Db)
		{
			int year = DateTime.Now.Year;
			int month = DateTime.Now.Month;
			int thisMonth = year * 10000 + month * 100;
			month--;
			if (0 >= month)
			{
				year--;
				month = 12;
			}
			int previousMonth = year * 10000 + month * 100;
			string sQuery = (-1 != product.Id) ? (CodecHelper.Decode("EPkQterMyC6CE0vlDOWkaXZnRPnahzpG") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgmjT4N52EHlNfVEgbzX/7XZnRPnahzpG") + product.Id + CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg==") + previousMonth + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + thisMonth + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")") : (CodecHelper.Decode("EPkQterMyC6CE0vlDOWkaXZnRPnahzpG") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgMX/jlcTDNRsz2nWO++xTw==") + previousMonth + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + thisMonth + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				double result = 0.0;
				double.TryParse(dataTable.Rows[0].ItemArray[0].ToString(), out result);
				return Math.Round(result, 2).ToString();
			}
			return "";
		}

		/// <summary>
		/// Same bounds as GetCurrentMonthTotal, with the select prefix of GetPreviousMonthSummary.
		/// </summary>
		public string GetCurrentMonthSummary(Product2 product, Database Db)
		{
			int year = DateTime.Now.Year;
			int month = DateTime.Now.Month;
			int thisMonth = year * 10000 + month * 100;
			month++;
			if (12 < month)
			{
				year++;
				month = 1;
			}
			int nextMonth = year * 10000 + month * 100;
			string sQuery = (-1 != product.Id) ? (CodecHelper.Decode("EPkQterMyC6CE0vlDOWkaXZnRPnahzpG") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgmjT4N52EHlNfVEgbzX/7XZnRPnahzpG") + product.Id + CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg==") + thisMonth + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + nextMonth + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")") : (CodecHelper.Decode("EPkQterMyC6CE0vlDOWkaXZnRPnahzpG") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgMX/jlcTDNRsz2nWO++xTw==") + thisMonth + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + nextMonth + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				double result = 0.0;
				double.TryParse(dataTable.Rows[0].ItemArray[0].ToString(), out result);
				return Math.Round(result, 2).ToString();
			}
			return "";
		}

		/// <summary>
		/// The bounds are y*10000+101 and (y+1)*10000+101, the first days of this year and of next
		/// year.
		/// </summary>
		public string GetCurrentYearTotal(Product2 product, Database Db)
		{
			int year = DateTime.Now.Year;
			int fromDate = year * 10000 + 101;
			year++;
			int toDate = year * 10000 + 101;
			string sQuery = (-1 != product.Id) ? (CodecHelper.Decode("EPkQterMyC5QETTBjeE2y0n+JT1Vygwl") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgmjT4N52EHlNfVEgbzX/7XZnRPnahzpG") + product.Id + CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg==") + fromDate + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + toDate + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")") : (CodecHelper.Decode("EPkQterMyC5QETTBjeE2y0n+JT1Vygwl") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgMX/jlcTDNRsz2nWO++xTw==") + fromDate + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + toDate + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				double result = 0.0;
				double.TryParse(dataTable.Rows[0].ItemArray[0].ToString(), out result);
				return Math.Round(result, 2).ToString();
			}
			return "";
		}

		/// <summary>
		/// Same bounds as GetCurrentYearTotal, with the summary select prefix.
		/// </summary>
		public string GetCurrentYearSummary(Product2 product, Database Db)
		{
			int year = DateTime.Now.Year;
			int fromDate = year * 10000 + 101;
			year++;
			int toDate = year * 10000 + 101;
			string sQuery = (-1 != product.Id) ? (CodecHelper.Decode("EPkQterMyC6CE0vlDOWkaXZnRPnahzpG") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgmjT4N52EHlNfVEgbzX/7XZnRPnahzpG") + product.Id + CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg==") + fromDate + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + toDate + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")") : (CodecHelper.Decode("EPkQterMyC6CE0vlDOWkaXZnRPnahzpG") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgMX/jlcTDNRsz2nWO++xTw==") + fromDate + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + toDate + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				double result = 0.0;
				double.TryParse(dataTable.Rows[0].ItemArray[0].ToString(), out result);
				return Math.Round(result, 2).ToString();
			}
			return "";
		}

		/// <summary>
		/// toDate uses month 13, (y-1)*10000+1301, which is above every real day of last year.
		/// fromDate is (y-1)*10000+101.
		/// </summary>
		public string GetPreviousYearTotal(Product2 product, Database Db)
		{
			int year = DateTime.Now.Year;
			int toDate = (year - 1) * 10000 + 1301;
			year--;
			int fromDate = year * 10000 + 101;
			string sQuery = (-1 != product.Id) ? (CodecHelper.Decode("EPkQterMyC5QETTBjeE2y0n+JT1Vygwl") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgmjT4N52EHlNfVEgbzX/7XZnRPnahzpG") + product.Id + CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg==") + fromDate + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + toDate + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")") : (CodecHelper.Decode("EPkQterMyC5QETTBjeE2y0n+JT1Vygwl") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgMX/jlcTDNRsz2nWO++xTw==") + fromDate + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + toDate + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				double result = 0.0;
				double.TryParse(dataTable.Rows[0].ItemArray[0].ToString(), out result);
				return Math.Round(result, 2).ToString();
			}
			return "";
		}

		/// <summary>
		/// Same bounds as GetPreviousYearTotal, with the summary select prefix.
		/// </summary>
		public string GetPreviousYearSummary(Product2 product, Database Db)
		{
			int year = DateTime.Now.Year;
			int toDate = (year - 1) * 10000 + 1301;
			year--;
			int fromDate = year * 10000 + 101;
			string sQuery = (-1 != product.Id) ? (CodecHelper.Decode("EPkQterMyC6CE0vlDOWkaXZnRPnahzpG") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgmjT4N52EHlNfVEgbzX/7XZnRPnahzpG") + product.Id + CodecHelper.Decode("ybJVkmTIx8blweye6yEgyg==") + fromDate + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + toDate + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")") : (CodecHelper.Decode("EPkQterMyC6CE0vlDOWkaXZnRPnahzpG") + ")" + CodecHelper.Decode("ZGKe6k2MkUM5LohC2Qx+8+LQ8jNkLeoFgMX/jlcTDNRsz2nWO++xTw==") + fromDate + CodecHelper.Decode("ybJVkmTIx8bnok8FJLewag==") + toDate + CodecHelper.Decode("4RKcQ3RE1uBIR5sKH+jDtGQw6R+/rUV4Hkdfj3nQY+pAhTa3G/hB8JXX8VpZAL5irEy5Alj9YxGQuTWuj/TrgrUqZfkkXK9g") + ")");
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				double result = 0.0;
				double.TryParse(dataTable.Rows[0].ItemArray[0].ToString(), out result);
				return Math.Round(result, 2).ToString();
			}
			return "";
		}

		/// <summary>
		/// Overwrites fileName with UTF-8 text, one line per order and no header. Each line has 27
		/// fields wrapped in double quotes and separated by a comma and a space. Registrator is not
		/// written, and Date is whatever text the Order holds, such as the short date that
		/// FillOrders sets.
		/// </summary>
		public void ExportOrdersToCsv(ObservableCollection<Order> orders, string fileName)
		{
			StreamWriter streamWriter = new StreamWriter(fileName, false, Encoding.UTF8);
			foreach (Order order in orders)
			{
				string value = "\"" + order.Id + "\", \"" + order.ProductId + "\", \"" + order.OrderId + "\", \"" + order.Date + "\", \"" + order.Status + "\", \"" + order.Referrer + "\", \"" + order.ItemId + "\", \"" + order.Item + "\", \"" + order.Total + "\", \"" + order.Quantity + "\", \"" + order.Regname + "\", \"" + order.Regcode + "\", \"" + order.Reginfo + "\", \"" + order.Delivered + "\", \"" + order.AffiliateFees + "\", \"" + order.User + "\", \"" + order.Fname + "\", \"" + order.Lname + "\", \"" + order.Company + "\", \"" + order.Addr1 + "\", \"" + order.Addr2 + "\", \"" + order.City + "\", \"" + order.State + "\", \"" + order.Zip + "\", \"" + order.Country + "\", \"" + order.Phone + "\", \"" + order.Email + "\"";
				streamWriter.WriteLine(value);
			}
			streamWriter.Close();
		}

		/// <summary>
		/// Does nothing unless both product and source are given. It deletes the source row by id
		/// and removes the source from the given product's list. It then marks both the given
		/// product and the product found by ForProductId as not up to date, since they can be
		/// different objects.
		/// </summary>
		public void DeleteImportSource(Database db, ObservableCollection<Product2> products, Product2 product, ImportSource source)
		{
			if (product != null && source != null)
			{
				string sQuery = CodecHelper.Decode("e0PT+I1+l9IDz/CY9Xzti+Ysx7xyF6pSHtvzp5TXXrBJaj9sd5aGtg==") + source.Id + "';";
				db.ExecuteNonQuery(sQuery);
				Product2 ownerProduct = FindProductById(source.ForProductId, products);
				product.ImportSources.Remove(source);
				if (ownerProduct != null)
				{
					ownerProduct.IsUpToDate = false;
				}
				product.IsUpToDate = false;
			}
		}

		/// <summary>
		/// Inserts a competitor with the table's maximum id plus one, a placeholder name in
		/// l59bb40a8ec256af8512a27eb24e6373a and empty text in every other column. The value list
		/// must match the 38 listed columns one for one.
		/// </summary>
		public void createNewEmptyCompetitor(Database Db, int productId)
		{
			int newId = Db.GetMaxIdForTable("competitors") + 1;
			string sQuery = "insert into competitors (id, productId, l59bb40a8ec256af8512a27eb24e6373a, productUrl, productLogo, productSlogan, productComments, companyName, companyUrl, companyLogo, companySlogan, companyComments, swot1, swot2, swot3, swot4, editionsAndPrices, productLanguages, productSiteLanguages, productbuyMethods, productPlatforms, productPADFileUrl, productCurrentVersion, productLostAdmits, productMix1, productMix2, productMix3, productMix4, productMix5, productMix6, productMix7, keywords, categoryName, rssLink, twitterLink, facebookLink, productFileSize, mixMark) values ('" + newId + "', '" + productId + "', 'Name of a product', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '');";
			Db.ExecuteNonQuery(sQuery);
		}

		/// <summary>
		/// Inserts an event with the next id, unchecked, named New event, with duration type 2 and
		/// today as both start and finish. The column order matches the indexes loadEventsFormDB
		/// reads, and cost is stored as empty text.
		/// </summary>
		public void createNewEmptyEvent(Database Db, int productId)
		{
			int newId = Db.GetMaxIdForTable("events") + 1;
			int today = CodecHelper.DateToInt(DateTime.Now);
			string sQuery = "insert into events (id, isChecked, productId, eventName, eventType, eventDurationType, dateStart, dateFinish, cost, person, description) values ('" + newId + "', '0', '" + productId + "', 'New event', '', '2', '" + today + "', '" + today + "', '', '', '');";
			Db.ExecuteNonQuery(sQuery);
		}

		/// <summary>
		/// Returns each distinct eventType in query order. Events made by createNewEmptyEvent have
		/// an empty type, so an empty string can appear in the list.
		/// </summary>
		public ObservableCollection<string> getEventTypes(Database Db)
		{
			ObservableCollection<string> eventTypes = new ObservableCollection<string>();
			string sQuery = "select distinct(eventType) from events;";
			DataTable dataTable = Db.ExecuteQuery(sQuery);
			if (dataTable != null && 0 < dataTable.Rows.Count)
			{
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					string item = dataTable.Rows[i].ItemArray[0].ToString();
					eventTypes.Add(item);
				}
			}
			return eventTypes;
		}

		/// <summary>
		/// Updates every editable field of the event by id. isChecked is written as 1 or 0, text
		/// fields are quoted, and numbers use ToString, so cost follows the current culture.
		/// </summary>
		public void saveEvent(Database Db, MarketingEvent selectedEvent)
		{
			string sQuery = CodecHelper.Decode("9nVjQyfLEylQVFP93HJ1mBpeeRBJEztLwgPqLAhuwI4=") + (selectedEvent.isChecked ? "1" : "0") + CodecHelper.Decode("LQ8dxJq1LPlNQO3TwurJFQ==") + QuoteSqlText(selectedEvent.eventName) + CodecHelper.Decode("LQ8dxJq1LPm3hkEokCkxTg==") + QuoteSqlText(selectedEvent.eventType) + CodecHelper.Decode("LQ8dxJq1LPlWKe2wmmi+7LeGQSiQKTFO") + selectedEvent.eventDurationType + CodecHelper.Decode("OkN2h3pfxtJrR2kwlpzXBw==") + selectedEvent.dateStartInt + CodecHelper.Decode("043jhmxiLlevOxLptSfzNw==") + selectedEvent.dateFinishInt + CodecHelper.Decode("74yRgXovOogWgSaFwTUuPQ==") + selectedEvent.cost + CodecHelper.Decode("WQAECzTIzhwLV/IMSRyPgA==") + QuoteSqlText(selectedEvent.person) + CodecHelper.Decode("Z/rteMQRHs2WZNCKN9AY03ZnRPnahzpG") + QuoteSqlText(selectedEvent.description) + CodecHelper.Decode("SdttLFzNKYbIbi8gx3aShk==") + selectedEvent.id + "';";
			Db.ExecuteNonQuery(sQuery);
		}

		/// <summary>
		/// Deletes the event row by id only. The event stays in any collection that holds it.
		/// </summary>
		public void deleteEvent(Database Db, MarketingEvent selectedEvent)
		{
			string sQuery = "delete from events where id='" + selectedEvent.id + "'";
			Db.ExecuteNonQuery(sQuery);
		}
	}
}
