/*
 * Builds and hands out the per-bid-section evaluation objects that derive from QingBiaoBase,
 * choosing for each one a class that matches the ProjectType string given at construction. Each
 * public property takes the same path. It looks up a type by full name in an external assembly
 * through GetOutDllType and creates it with Activator if found. Otherwise it falls back to a
 * built-in class from one of the namespaces imported above, passes the result through
 * InitQingBiaoBase, and usually caches it in a private field. The constructors must run first,
 * because they locate the external DLL and build the six configuration objects that
 * InitQingBiaoBase copies into every product.
 */
using Alvorio.PingBiao.QingBiao.Eco;
using Alvorio.PingBiao.QingBiao.Eco_DL;
using Alvorio.PingBiao.QingBiao.Eco_H;
using Alvorio.PingBiao.QingBiao.Eco_JT;
using Alvorio.PingBiao.QingBiao.Eco_SL;
using Alvorio.PingBiao.QingBiao.Eco_TD;
using Alvorio.PingBiao.QingBiao.CynoVio;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Web;

namespace Alvorio.PingBiao.QingBiao
{
	/// <summary>
	/// One instance serves one bid section and one project type. ProjectType is private and
	/// assigned only in the constructors, so every read of a property on an instance takes the same
	/// branch. The cache fields therefore never hold an object built for a different project type.
	/// Every product receives a reference to this factory through InitQingBiaoBase.
	/// </summary>
	public class QingBiaoFactory
	{
		/// <summary>
		/// Bid section key passed unchanged to every product's Init call; empty until a constructor
		/// assigns it.
		/// </summary>
		private string BiaoDuanGuid = "";

		/// <summary>
		/// Database handle forwarded to each product's Init call; the factory itself does not query
		/// it.
		/// </summary>
		private Database db;

		/// <summary>
		/// Forwarded to each product's Init call. The constructors also read its ConnectionString
		/// to compute the ACE flag, so a null connection makes construction throw a
		/// NullReferenceException before any configuration is built.
		/// </summary>
		private DbConnection conn;

		/// <summary>
		/// Passed to every configuration's constructor and copied onto each product's DQInfo
		/// property.
		/// </summary>
		private string DQInfo = "";

		/// <summary>
		/// Branch selector compared by exact, case-sensitive equality with "1" through "7". Null,
		/// empty or any other value falls through to the default branch at the end of each
		/// property, which for most properties uses the same lookup name and fallback as branch
		/// "1".
		/// </summary>
		private string ProjectType = "";

		/// <summary>
		/// Public static assembly shared by every factory in the process. When set, GetOutDllType
		/// searches it first and uses this instance's DLL path only if this assembly does not
		/// define the requested type.
		/// </summary>
		public static Assembly QDassembly;

		/// <summary>
		/// Full path to QDPDFWriterDlg.dll, or empty when the constructor found no file at the
		/// computed location; an empty value makes GetOutDllType skip loading from disk.
		/// </summary>
		private string dllPath = "";

		/// <summary>
		/// Built and initialized in the constructor, then assigned onto each product by
		/// InitQingBiaoBase at creation time. Assigning a new object here later does not reach
		/// products that were already created and cached.
		/// </summary>
		public QingBiaoConfig QingBiaoCfg
		{
			get;
			set;
		}

		/// <summary>
		/// Same lifecycle as QingBiaoCfg: constructed with the ACE flag and DQInfo, initialized
		/// once, then handed to every product.
		/// </summary>
		public QingBiaoConfigJT QingBiaoCfgJT
		{
			get;
			set;
		}

		/// <summary>
		/// Built, initialized and handed to products exactly like the other configuration
		/// properties.
		/// </summary>
		public QingBiaoConfigSL QingBiaoCfgSL
		{
			get;
			set;
		}

		/// <summary>
		/// Built, initialized and handed to products like the other configurations, even though no
		/// property here selects a namespace by this suffix.
		/// </summary>
		public QingBiaoConfigTL QingBiaoCfgTL
		{
			get;
			set;
		}

		/// <summary>
		/// Built, initialized and handed to products like the other configurations.
		/// </summary>
		public QingBiaoConfigTD QingBiaoCfgTD
		{
			get;
			set;
		}

		/// <summary>
		/// Built, initialized and handed to products like the other configurations.
		/// </summary>
		public QingBiaoConfigDL QingBiaoCfgDL
		{
			get;
			set;
		}

		/// <summary>
		/// Resolves a full type name (namespace plus class) to a Type defined outside this
		/// assembly, returning null when neither source defines it. Example: with QDassembly null
		/// and dllPath set, a request for the Eco_TD MathErrors name loads the DLL file and returns
		/// that type, or null if the file lacks it. Every caller treats null as "use the built-in
		/// class".
		/// </summary>
		public Type GetOutDllType(string TypeName)
		{
			// The static override is checked first; a miss here is not final, because the search
			// continues with the file on disk.
			if (QingBiaoFactory.QDassembly != null)
			{
				Type type = QingBiaoFactory.QDassembly.GetType(TypeName);
				if (type != null)
				{
					// A type found in the static assembly is returned without touching dllPath.
					return type;
				}
			}
			// dllPath is empty when the constructor could not find the file, which keeps LoadFile
			// from being called on a missing path.
			if (!string.IsNullOrEmpty(this.dllPath))
			{
				// The file is loaded on every call that gets this far, but getters only call here
				// while their cache field is still null. A file that is not a valid assembly makes
				// LoadFile throw, and the exception reaches the property that was being read.
				Assembly assembly = Assembly.LoadFile(this.dllPath);
				// Assembly.GetType with only a name returns null instead of throwing when the type
				// is absent.
				return assembly.GetType(TypeName);
			}
			// Reached when the static assembly has no match and no DLL path survived the
			// constructor.
			return null;
		}

		/// <summary>
		/// Cache for the property below; null until the first read, then holds whichever class the
		/// project type selected.
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_QingDanAccordCheck;

		/// <summary>
		/// Every branch here resolves an external class whose full name is
		/// "QDPDFWriterDlg.QingBiao", then the namespace for the type, then the class name. The
		/// namespace is "Eco_JT" for "2", "Eco_SL" for "3", "Eco_H" for "4", "Eco_TD" for "5",
		/// "CynoVio" for "6" and "Eco_DL" for "7"; "1" and the default use none. The fallback is
		/// the built-in class from the matching namespace. The object is initialized once and
		/// cached, so repeated reads return the same instance.
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_QingDanAccordCheck
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
					{
						// Same three steps in every branch: ask GetOutDllType, instantiate only
						// when a type came back, then test the field again.
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_QingDanAccordCheck");
						if (outDllType != null)
						{
							// Activator.CreateInstance needs a public parameterless constructor
							// and throws if there is none. The "as" cast yields null when the
							// external class does not derive from QingBiaoBase, which sends
							// control to the fallback below.
							this.iDB_PingBiao_Eval_QingDanAccordCheck = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						// Covers both a missing external type and one that failed the cast, so the
						// field is never left null after this block.
						if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_QingDanAccordCheck();
						}
						// Runs once per cached object, right after creation, so the product has
						// its configurations, factory link and database handles before it is first
						// returned.
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QingDanAccordCheck);
					}
					return this.iDB_PingBiao_Eval_QingDanAccordCheck;
				}
				// Each branch returns before the next test, so at most one branch runs per read.
				if (this.ProjectType == "2")
				{
					if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_JT.DB_PingBiao_Eval_QingDanAccordCheck");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = new Eco_JT.DB_PingBiao_Eval_QingDanAccordCheck();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QingDanAccordCheck);
					}
					return this.iDB_PingBiao_Eval_QingDanAccordCheck;
				}
				// Same pattern with the Eco_SL namespace for both the external name and the
				// built-in fallback.
				if (this.ProjectType == "3")
				{
					if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
					{
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_SL.DB_PingBiao_Eval_QingDanAccordCheck");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = new Eco_SL.DB_PingBiao_Eval_QingDanAccordCheck();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QingDanAccordCheck);
					}
					return this.iDB_PingBiao_Eval_QingDanAccordCheck;
				}
				// Same pattern with the Eco_H namespace; this is the only property where type "4"
				// gets a dedicated class.
				if (this.ProjectType == "4")
				{
					if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
					{
						Type outDllType4 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_H.DB_PingBiao_Eval_QingDanAccordCheck");
						if (outDllType4 != null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = (Activator.CreateInstance(outDllType4) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = new Eco_H.DB_PingBiao_Eval_QingDanAccordCheck();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QingDanAccordCheck);
					}
					return this.iDB_PingBiao_Eval_QingDanAccordCheck;
				}
				// Same pattern with the Eco_TD namespace.
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
					{
						Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_QingDanAccordCheck");
						if (outDllType5 != null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = (Activator.CreateInstance(outDllType5) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = new Eco_TD.DB_PingBiao_Eval_QingDanAccordCheck();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QingDanAccordCheck);
					}
					return this.iDB_PingBiao_Eval_QingDanAccordCheck;
				}
				// Same pattern with the CynoVio namespace.
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
					{
						Type outDllType6 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_QingDanAccordCheck");
						if (outDllType6 != null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = (Activator.CreateInstance(outDllType6) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = new CynoVio.DB_PingBiao_Eval_QingDanAccordCheck();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QingDanAccordCheck);
					}
					return this.iDB_PingBiao_Eval_QingDanAccordCheck;
				}
				// Same pattern with the Eco_DL namespace.
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
					{
						Type outDllType7 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_QingDanAccordCheck");
						if (outDllType7 != null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = (Activator.CreateInstance(outDllType7) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
						{
							this.iDB_PingBiao_Eval_QingDanAccordCheck = new Eco_DL.DB_PingBiao_Eval_QingDanAccordCheck();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QingDanAccordCheck);
					}
					return this.iDB_PingBiao_Eval_QingDanAccordCheck;
				}
				// Default branch for values other than "1" to "7", including null and empty. It
				// uses the same external name and Eco fallback as branch "1", so an unrecognised
				// type behaves like "1".
				if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
				{
					Type outDllType8 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_QingDanAccordCheck");
					if (outDllType8 != null)
					{
						this.iDB_PingBiao_Eval_QingDanAccordCheck = (Activator.CreateInstance(outDllType8) as QingBiaoBase);
					}
					if (this.iDB_PingBiao_Eval_QingDanAccordCheck == null)
					{
						this.iDB_PingBiao_Eval_QingDanAccordCheck = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_QingDanAccordCheck();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QingDanAccordCheck);
				}
				return this.iDB_PingBiao_Eval_QingDanAccordCheck;
			}
		}

		/// <summary>
		/// Cache for the property below; types "2", "3" and "4" never use it.
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_OKCsxm1Mx;

		/// <summary>
		/// Types "1", "5", "6", "7" and the default resolve and cache a dedicated class, as in
		/// DB_PingBiao_Eval_QingDanAccordCheck. Types "2", "3" and "4" get no dedicated class. Each
		/// read creates a fresh plain QingBiaoBase and runs InitQingBiaoBase on it, so two reads
		/// return different objects and state set on the first is not seen through the second.
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_OKCsxm1Mx
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_OKCsxm1Mx == null)
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKCsxm1Mx");
						if (outDllType != null)
						{
							this.iDB_PingBiao_Eval_OKCsxm1Mx = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKCsxm1Mx == null)
						{
							this.iDB_PingBiao_Eval_OKCsxm1Mx = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKCsxm1Mx();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKCsxm1Mx);
					}
					return this.iDB_PingBiao_Eval_OKCsxm1Mx;
				}
				// Not cached: a new base object is built and initialized on every read for this
				// type, and the cache field stays null.
				if (this.ProjectType == "2")
				{
					QingBiaoBase qingBiaoBase = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase);
					return qingBiaoBase;
				}
				if (this.ProjectType == "3")
				{
					QingBiaoBase qingBiaoBase2 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase2);
					return qingBiaoBase2;
				}
				if (this.ProjectType == "4")
				{
					QingBiaoBase qingBiaoBase3 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase3);
					return qingBiaoBase3;
				}
				// Dedicated class from the Eco_TD namespace, cached like branch "1".
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_OKCsxm1Mx == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_OKCsxm1Mx");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_OKCsxm1Mx = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKCsxm1Mx == null)
						{
							this.iDB_PingBiao_Eval_OKCsxm1Mx = new Eco_TD.DB_PingBiao_Eval_OKCsxm1Mx();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKCsxm1Mx);
					}
					return this.iDB_PingBiao_Eval_OKCsxm1Mx;
				}
				// Dedicated class from the CynoVio namespace, cached.
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_OKCsxm1Mx == null)
					{
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_OKCsxm1Mx");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_OKCsxm1Mx = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKCsxm1Mx == null)
						{
							this.iDB_PingBiao_Eval_OKCsxm1Mx = new CynoVio.DB_PingBiao_Eval_OKCsxm1Mx();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKCsxm1Mx);
					}
					return this.iDB_PingBiao_Eval_OKCsxm1Mx;
				}
				// Dedicated class from the Eco_DL namespace, cached.
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_OKCsxm1Mx == null)
					{
						Type outDllType4 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_OKCsxm1Mx");
						if (outDllType4 != null)
						{
							this.iDB_PingBiao_Eval_OKCsxm1Mx = (Activator.CreateInstance(outDllType4) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKCsxm1Mx == null)
						{
							this.iDB_PingBiao_Eval_OKCsxm1Mx = new Eco_DL.DB_PingBiao_Eval_OKCsxm1Mx();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKCsxm1Mx);
					}
					return this.iDB_PingBiao_Eval_OKCsxm1Mx;
				}
				// Default branch, with the same external name and fallback as "1"; it differs only
				// in the cast below.
				if (this.iDB_PingBiao_Eval_OKCsxm1Mx == null)
				{
					Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKCsxm1Mx");
					if (outDllType5 != null)
					{
						// Here the external type must be, or derive from,
						// Eco.DB_PingBiao_Eval_OKCsxm1Mx. A type that only derives from
						// QingBiaoBase makes the cast null, and the built-in Eco class is created
						// instead, whereas branch "1" would accept it.
						this.iDB_PingBiao_Eval_OKCsxm1Mx = (Activator.CreateInstance(outDllType5) as Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKCsxm1Mx);
					}
					if (this.iDB_PingBiao_Eval_OKCsxm1Mx == null)
					{
						this.iDB_PingBiao_Eval_OKCsxm1Mx = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKCsxm1Mx();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKCsxm1Mx);
				}
				return this.iDB_PingBiao_Eval_OKCsxm1Mx;
			}
		}

		/// <summary>
		/// Cache for the property below; types "2", "3" and "4" bypass it.
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_OKMeasureItem;

		/// <summary>
		/// Same split as DB_PingBiao_Eval_OKCsxm1Mx: dedicated, cached classes for "1", "5", "6",
		/// "7" and the default, and a fresh, uncached plain QingBiaoBase on each read for "2", "3"
		/// and "4".
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_OKMeasureItem
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_OKMeasureItem == null)
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKMeasureItem");
						if (outDllType != null)
						{
							this.iDB_PingBiao_Eval_OKMeasureItem = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKMeasureItem == null)
						{
							this.iDB_PingBiao_Eval_OKMeasureItem = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKMeasureItem();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKMeasureItem);
					}
					return this.iDB_PingBiao_Eval_OKMeasureItem;
				}
				// Each read in this branch allocates and initializes a new object.
				if (this.ProjectType == "2")
				{
					QingBiaoBase qingBiaoBase = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase);
					return qingBiaoBase;
				}
				if (this.ProjectType == "3")
				{
					QingBiaoBase qingBiaoBase2 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase2);
					return qingBiaoBase2;
				}
				if (this.ProjectType == "4")
				{
					QingBiaoBase qingBiaoBase3 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase3);
					return qingBiaoBase3;
				}
				// Eco_TD external name first, then the Eco_TD built-in class.
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_OKMeasureItem == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_OKMeasureItem");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_OKMeasureItem = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKMeasureItem == null)
						{
							this.iDB_PingBiao_Eval_OKMeasureItem = new Eco_TD.DB_PingBiao_Eval_OKMeasureItem();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKMeasureItem);
					}
					return this.iDB_PingBiao_Eval_OKMeasureItem;
				}
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_OKMeasureItem == null)
					{
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_OKMeasureItem");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_OKMeasureItem = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKMeasureItem == null)
						{
							this.iDB_PingBiao_Eval_OKMeasureItem = new CynoVio.DB_PingBiao_Eval_OKMeasureItem();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKMeasureItem);
					}
					return this.iDB_PingBiao_Eval_OKMeasureItem;
				}
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_OKMeasureItem == null)
					{
						Type outDllType4 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_OKMeasureItem");
						if (outDllType4 != null)
						{
							this.iDB_PingBiao_Eval_OKMeasureItem = (Activator.CreateInstance(outDllType4) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKMeasureItem == null)
						{
							this.iDB_PingBiao_Eval_OKMeasureItem = new Eco_DL.DB_PingBiao_Eval_OKMeasureItem();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKMeasureItem);
					}
					return this.iDB_PingBiao_Eval_OKMeasureItem;
				}
				// Default branch, matching branch "1" in both lookup name and fallback.
				if (this.iDB_PingBiao_Eval_OKMeasureItem == null)
				{
					Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKMeasureItem");
					if (outDllType5 != null)
					{
						this.iDB_PingBiao_Eval_OKMeasureItem = (Activator.CreateInstance(outDllType5) as QingBiaoBase);
					}
					if (this.iDB_PingBiao_Eval_OKMeasureItem == null)
					{
						this.iDB_PingBiao_Eval_OKMeasureItem = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKMeasureItem();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKMeasureItem);
				}
				return this.iDB_PingBiao_Eval_OKMeasureItem;
			}
		}

		/// <summary>
		/// Cache for the property below.
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_OKOtherItem;

		/// <summary>
		/// Same type split as DB_PingBiao_Eval_OKMeasureItem. Only "1", "5", "6", "7" and the
		/// default reuse one object across reads; "2", "3" and "4" get a new plain base object each
		/// time.
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_OKOtherItem
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_OKOtherItem == null)
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKOtherItem");
						if (outDllType != null)
						{
							this.iDB_PingBiao_Eval_OKOtherItem = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKOtherItem == null)
						{
							this.iDB_PingBiao_Eval_OKOtherItem = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKOtherItem();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKOtherItem);
					}
					return this.iDB_PingBiao_Eval_OKOtherItem;
				}
				// Uncached for this type: new initialized object per read.
				if (this.ProjectType == "2")
				{
					QingBiaoBase qingBiaoBase = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase);
					return qingBiaoBase;
				}
				if (this.ProjectType == "3")
				{
					QingBiaoBase qingBiaoBase2 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase2);
					return qingBiaoBase2;
				}
				if (this.ProjectType == "4")
				{
					QingBiaoBase qingBiaoBase3 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase3);
					return qingBiaoBase3;
				}
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_OKOtherItem == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_OKOtherItem");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_OKOtherItem = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKOtherItem == null)
						{
							this.iDB_PingBiao_Eval_OKOtherItem = new Eco_TD.DB_PingBiao_Eval_OKOtherItem();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKOtherItem);
					}
					return this.iDB_PingBiao_Eval_OKOtherItem;
				}
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_OKOtherItem == null)
					{
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_OKOtherItem");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_OKOtherItem = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKOtherItem == null)
						{
							this.iDB_PingBiao_Eval_OKOtherItem = new CynoVio.DB_PingBiao_Eval_OKOtherItem();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKOtherItem);
					}
					return this.iDB_PingBiao_Eval_OKOtherItem;
				}
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_OKOtherItem == null)
					{
						Type outDllType4 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_OKOtherItem");
						if (outDllType4 != null)
						{
							this.iDB_PingBiao_Eval_OKOtherItem = (Activator.CreateInstance(outDllType4) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKOtherItem == null)
						{
							this.iDB_PingBiao_Eval_OKOtherItem = new Eco_DL.DB_PingBiao_Eval_OKOtherItem();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKOtherItem);
					}
					return this.iDB_PingBiao_Eval_OKOtherItem;
				}
				// Default branch mirroring "1".
				if (this.iDB_PingBiao_Eval_OKOtherItem == null)
				{
					Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKOtherItem");
					if (outDllType5 != null)
					{
						this.iDB_PingBiao_Eval_OKOtherItem = (Activator.CreateInstance(outDllType5) as QingBiaoBase);
					}
					if (this.iDB_PingBiao_Eval_OKOtherItem == null)
					{
						this.iDB_PingBiao_Eval_OKOtherItem = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKOtherItem();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKOtherItem);
				}
				return this.iDB_PingBiao_Eval_OKOtherItem;
			}
		}

		/// <summary>
		/// Cache for the property below, used by every branch except "4".
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_OKZanLieJEMX;

		/// <summary>
		/// Differs from its neighbours: types "2" and "3" are cached too, and only "4" returns a
		/// fresh plain QingBiaoBase per read. Types "1", "5", "6", "7" and the default follow the
		/// usual external-then-built-in pattern with their own namespaces and class name.
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_OKZanLieJEMX
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKZanLieJEMX");
						if (outDllType != null)
						{
							this.iDB_PingBiao_Eval_OKZanLieJEMX = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
						{
							this.iDB_PingBiao_Eval_OKZanLieJEMX = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKZanLieJEMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZanLieJEMX);
					}
					return this.iDB_PingBiao_Eval_OKZanLieJEMX;
				}
				// Types "2" and "3" both request the class named
				// DB_PingBiao_Eval_ZanDingAccordCheck in the Eco_JT namespace of the external
				// assembly, not a class with this property's name.
				if (this.ProjectType == "2")
				{
					if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_JT.DB_PingBiao_Eval_ZanDingAccordCheck");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_OKZanLieJEMX = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
						{
							// This branch has no dedicated built-in fallback. When the external
							// type is absent or not a QingBiaoBase, the cache holds a plain
							// QingBiaoBase, and later reads return that same object.
							this.iDB_PingBiao_Eval_OKZanLieJEMX = new QingBiaoBase();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZanLieJEMX);
					}
					return this.iDB_PingBiao_Eval_OKZanLieJEMX;
				}
				if (this.ProjectType == "3")
				{
					if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
					{
						// Same external Eco_JT name as branch "2"; the lookup string does not
						// change with the project type here.
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_JT.DB_PingBiao_Eval_ZanDingAccordCheck");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_OKZanLieJEMX = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
						{
							// Same plain-base fallback as branch "2", cached after initialization.
							this.iDB_PingBiao_Eval_OKZanLieJEMX = new QingBiaoBase();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZanLieJEMX);
					}
					return this.iDB_PingBiao_Eval_OKZanLieJEMX;
				}
				// Uncached: each read builds and initializes a new base object.
				if (this.ProjectType == "4")
				{
					QingBiaoBase qingBiaoBase = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase);
					return qingBiaoBase;
				}
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
					{
						Type outDllType4 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_OKZanLieJEMX");
						if (outDllType4 != null)
						{
							this.iDB_PingBiao_Eval_OKZanLieJEMX = (Activator.CreateInstance(outDllType4) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
						{
							this.iDB_PingBiao_Eval_OKZanLieJEMX = new Eco_TD.DB_PingBiao_Eval_OKZanLieJEMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZanLieJEMX);
					}
					return this.iDB_PingBiao_Eval_OKZanLieJEMX;
				}
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
					{
						Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_OKZanLieJEMX");
						if (outDllType5 != null)
						{
							this.iDB_PingBiao_Eval_OKZanLieJEMX = (Activator.CreateInstance(outDllType5) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
						{
							this.iDB_PingBiao_Eval_OKZanLieJEMX = new CynoVio.DB_PingBiao_Eval_OKZanLieJEMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZanLieJEMX);
					}
					return this.iDB_PingBiao_Eval_OKZanLieJEMX;
				}
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
					{
						Type outDllType6 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_OKZanLieJEMX");
						if (outDllType6 != null)
						{
							this.iDB_PingBiao_Eval_OKZanLieJEMX = (Activator.CreateInstance(outDllType6) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
						{
							this.iDB_PingBiao_Eval_OKZanLieJEMX = new Eco_DL.DB_PingBiao_Eval_OKZanLieJEMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZanLieJEMX);
					}
					return this.iDB_PingBiao_Eval_OKZanLieJEMX;
				}
				if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
				{
					Type outDllType7 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKZanLieJEMX");
					if (outDllType7 != null)
					{
						this.iDB_PingBiao_Eval_OKZanLieJEMX = (Activator.CreateInstance(outDllType7) as QingBiaoBase);
					}
					if (this.iDB_PingBiao_Eval_OKZanLieJEMX == null)
					{
						this.iDB_PingBiao_Eval_OKZanLieJEMX = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKZanLieJEMX();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZanLieJEMX);
				}
				return this.iDB_PingBiao_Eval_OKZanLieJEMX;
			}
		}

		/// <summary>
		/// Cache for the property below.
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_OKCaiLiaoZGMX;

		/// <summary>
		/// Dedicated, cached classes for "1", "5", "6", "7" and the default. Types "2", "3" and "4"
		/// receive a fresh plain QingBiaoBase on each read and leave the cache untouched.
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_OKCaiLiaoZGMX
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_OKCaiLiaoZGMX == null)
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKCaiLiaoZGMX");
						if (outDllType != null)
						{
							this.iDB_PingBiao_Eval_OKCaiLiaoZGMX = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKCaiLiaoZGMX == null)
						{
							this.iDB_PingBiao_Eval_OKCaiLiaoZGMX = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKCaiLiaoZGMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKCaiLiaoZGMX);
					}
					return this.iDB_PingBiao_Eval_OKCaiLiaoZGMX;
				}
				// New object per read for this type.
				if (this.ProjectType == "2")
				{
					QingBiaoBase qingBiaoBase = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase);
					return qingBiaoBase;
				}
				if (this.ProjectType == "3")
				{
					QingBiaoBase qingBiaoBase2 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase2);
					return qingBiaoBase2;
				}
				if (this.ProjectType == "4")
				{
					QingBiaoBase qingBiaoBase3 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase3);
					return qingBiaoBase3;
				}
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_OKCaiLiaoZGMX == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_OKCaiLiaoZGMX");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_OKCaiLiaoZGMX = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKCaiLiaoZGMX == null)
						{
							this.iDB_PingBiao_Eval_OKCaiLiaoZGMX = new Eco_TD.DB_PingBiao_Eval_OKCaiLiaoZGMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKCaiLiaoZGMX);
					}
					return this.iDB_PingBiao_Eval_OKCaiLiaoZGMX;
				}
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_OKCaiLiaoZGMX == null)
					{
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_OKCaiLiaoZGMX");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_OKCaiLiaoZGMX = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKCaiLiaoZGMX == null)
						{
							this.iDB_PingBiao_Eval_OKCaiLiaoZGMX = new CynoVio.DB_PingBiao_Eval_OKCaiLiaoZGMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKCaiLiaoZGMX);
					}
					return this.iDB_PingBiao_Eval_OKCaiLiaoZGMX;
				}
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_OKCaiLiaoZGMX == null)
					{
						Type outDllType4 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_OKCaiLiaoZGMX");
						if (outDllType4 != null)
						{
							this.iDB_PingBiao_Eval_OKCaiLiaoZGMX = (Activator.CreateInstance(outDllType4) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKCaiLiaoZGMX == null)
						{
							this.iDB_PingBiao_Eval_OKCaiLiaoZGMX = new Eco_DL.DB_PingBiao_Eval_OKCaiLiaoZGMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKCaiLiaoZGMX);
					}
					return this.iDB_PingBiao_Eval_OKCaiLiaoZGMX;
				}
				// Default branch, same lookup and Eco fallback as "1".
				if (this.iDB_PingBiao_Eval_OKCaiLiaoZGMX == null)
				{
					Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKCaiLiaoZGMX");
					if (outDllType5 != null)
					{
						this.iDB_PingBiao_Eval_OKCaiLiaoZGMX = (Activator.CreateInstance(outDllType5) as QingBiaoBase);
					}
					if (this.iDB_PingBiao_Eval_OKCaiLiaoZGMX == null)
					{
						this.iDB_PingBiao_Eval_OKCaiLiaoZGMX = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKCaiLiaoZGMX();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKCaiLiaoZGMX);
				}
				return this.iDB_PingBiao_Eval_OKCaiLiaoZGMX;
			}
		}

		/// <summary>
		/// Cache for the property below.
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_OKZhuanYeGCZGJMX;

		/// <summary>
		/// Follows the same split as DB_PingBiao_Eval_OKCaiLiaoZGMX: cached dedicated classes for
		/// "1", "5", "6", "7" and the default, and uncached plain base objects for "2", "3" and
		/// "4".
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_OKZhuanYeGCZGJMX
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX == null)
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKZhuanYeGCZGJMX");
						if (outDllType != null)
						{
							this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX == null)
						{
							this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKZhuanYeGCZGJMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX);
					}
					return this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX;
				}
				// Uncached for this type; callers that keep state on the returned object must hold
				// on to that reference rather than read the property again.
				if (this.ProjectType == "2")
				{
					QingBiaoBase qingBiaoBase = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase);
					return qingBiaoBase;
				}
				if (this.ProjectType == "3")
				{
					QingBiaoBase qingBiaoBase2 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase2);
					return qingBiaoBase2;
				}
				if (this.ProjectType == "4")
				{
					QingBiaoBase qingBiaoBase3 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase3);
					return qingBiaoBase3;
				}
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_OKZhuanYeGCZGJMX");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX == null)
						{
							this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX = new Eco_TD.DB_PingBiao_Eval_OKZhuanYeGCZGJMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX);
					}
					return this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX;
				}
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX == null)
					{
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_OKZhuanYeGCZGJMX");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX == null)
						{
							this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX = new CynoVio.DB_PingBiao_Eval_OKZhuanYeGCZGJMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX);
					}
					return this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX;
				}
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX == null)
					{
						Type outDllType4 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_OKZhuanYeGCZGJMX");
						if (outDllType4 != null)
						{
							this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX = (Activator.CreateInstance(outDllType4) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX == null)
						{
							this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX = new Eco_DL.DB_PingBiao_Eval_OKZhuanYeGCZGJMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX);
					}
					return this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX;
				}
				// Default branch mirroring "1".
				if (this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX == null)
				{
					Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKZhuanYeGCZGJMX");
					if (outDllType5 != null)
					{
						this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX = (Activator.CreateInstance(outDllType5) as QingBiaoBase);
					}
					if (this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX == null)
					{
						this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKZhuanYeGCZGJMX();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX);
				}
				return this.iDB_PingBiao_Eval_OKZhuanYeGCZGJMX;
			}
		}

		/// <summary>
		/// Cache for the property below.
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_OKJiRiGMX;

		/// <summary>
		/// Same split as the neighbouring properties: types "2", "3" and "4" get a new plain
		/// QingBiaoBase per read, and the others a cached dedicated class found externally or built
		/// in.
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_OKJiRiGMX
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_OKJiRiGMX == null)
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKJiRiGMX");
						if (outDllType != null)
						{
							this.iDB_PingBiao_Eval_OKJiRiGMX = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKJiRiGMX == null)
						{
							this.iDB_PingBiao_Eval_OKJiRiGMX = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKJiRiGMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKJiRiGMX);
					}
					return this.iDB_PingBiao_Eval_OKJiRiGMX;
				}
				// Uncached for this type.
				if (this.ProjectType == "2")
				{
					QingBiaoBase qingBiaoBase = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase);
					return qingBiaoBase;
				}
				if (this.ProjectType == "3")
				{
					QingBiaoBase qingBiaoBase2 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase2);
					return qingBiaoBase2;
				}
				if (this.ProjectType == "4")
				{
					QingBiaoBase qingBiaoBase3 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase3);
					return qingBiaoBase3;
				}
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_OKJiRiGMX == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_OKJiRiGMX");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_OKJiRiGMX = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKJiRiGMX == null)
						{
							this.iDB_PingBiao_Eval_OKJiRiGMX = new Eco_TD.DB_PingBiao_Eval_OKJiRiGMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKJiRiGMX);
					}
					return this.iDB_PingBiao_Eval_OKJiRiGMX;
				}
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_OKJiRiGMX == null)
					{
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_OKJiRiGMX");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_OKJiRiGMX = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKJiRiGMX == null)
						{
							this.iDB_PingBiao_Eval_OKJiRiGMX = new CynoVio.DB_PingBiao_Eval_OKJiRiGMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKJiRiGMX);
					}
					return this.iDB_PingBiao_Eval_OKJiRiGMX;
				}
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_OKJiRiGMX == null)
					{
						Type outDllType4 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_OKJiRiGMX");
						if (outDllType4 != null)
						{
							this.iDB_PingBiao_Eval_OKJiRiGMX = (Activator.CreateInstance(outDllType4) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKJiRiGMX == null)
						{
							this.iDB_PingBiao_Eval_OKJiRiGMX = new Eco_DL.DB_PingBiao_Eval_OKJiRiGMX();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKJiRiGMX);
					}
					return this.iDB_PingBiao_Eval_OKJiRiGMX;
				}
				// Default branch mirroring "1".
				if (this.iDB_PingBiao_Eval_OKJiRiGMX == null)
				{
					Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKJiRiGMX");
					if (outDllType5 != null)
					{
						this.iDB_PingBiao_Eval_OKJiRiGMX = (Activator.CreateInstance(outDllType5) as QingBiaoBase);
					}
					if (this.iDB_PingBiao_Eval_OKJiRiGMX == null)
					{
						this.iDB_PingBiao_Eval_OKJiRiGMX = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKJiRiGMX();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKJiRiGMX);
				}
				return this.iDB_PingBiao_Eval_OKJiRiGMX;
			}
		}

		/// <summary>
		/// Cache for the property below.
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_OKFbrgyclMx;

		/// <summary>
		/// Same split as the neighbouring properties. Only "1", "5", "6", "7" and the default reach
		/// GetOutDllType, and each does so at most once per factory because the cache is filled
		/// afterwards.
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_OKFbrgyclMx
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_OKFbrgyclMx == null)
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKFbrgyclMx");
						if (outDllType != null)
						{
							this.iDB_PingBiao_Eval_OKFbrgyclMx = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKFbrgyclMx == null)
						{
							this.iDB_PingBiao_Eval_OKFbrgyclMx = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKFbrgyclMx();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKFbrgyclMx);
					}
					return this.iDB_PingBiao_Eval_OKFbrgyclMx;
				}
				// Uncached for this type.
				if (this.ProjectType == "2")
				{
					QingBiaoBase qingBiaoBase = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase);
					return qingBiaoBase;
				}
				if (this.ProjectType == "3")
				{
					QingBiaoBase qingBiaoBase2 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase2);
					return qingBiaoBase2;
				}
				if (this.ProjectType == "4")
				{
					QingBiaoBase qingBiaoBase3 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase3);
					return qingBiaoBase3;
				}
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_OKFbrgyclMx == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_OKFbrgyclMx");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_OKFbrgyclMx = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKFbrgyclMx == null)
						{
							this.iDB_PingBiao_Eval_OKFbrgyclMx = new Eco_TD.DB_PingBiao_Eval_OKFbrgyclMx();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKFbrgyclMx);
					}
					return this.iDB_PingBiao_Eval_OKFbrgyclMx;
				}
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_OKFbrgyclMx == null)
					{
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_OKFbrgyclMx");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_OKFbrgyclMx = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKFbrgyclMx == null)
						{
							this.iDB_PingBiao_Eval_OKFbrgyclMx = new CynoVio.DB_PingBiao_Eval_OKFbrgyclMx();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKFbrgyclMx);
					}
					return this.iDB_PingBiao_Eval_OKFbrgyclMx;
				}
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_OKFbrgyclMx == null)
					{
						Type outDllType4 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_OKFbrgyclMx");
						if (outDllType4 != null)
						{
							this.iDB_PingBiao_Eval_OKFbrgyclMx = (Activator.CreateInstance(outDllType4) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_OKFbrgyclMx == null)
						{
							this.iDB_PingBiao_Eval_OKFbrgyclMx = new Eco_DL.DB_PingBiao_Eval_OKFbrgyclMx();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKFbrgyclMx);
					}
					return this.iDB_PingBiao_Eval_OKFbrgyclMx;
				}
				// Default branch mirroring "1".
				if (this.iDB_PingBiao_Eval_OKFbrgyclMx == null)
				{
					Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_OKFbrgyclMx");
					if (outDllType5 != null)
					{
						this.iDB_PingBiao_Eval_OKFbrgyclMx = (Activator.CreateInstance(outDllType5) as QingBiaoBase);
					}
					if (this.iDB_PingBiao_Eval_OKFbrgyclMx == null)
					{
						this.iDB_PingBiao_Eval_OKFbrgyclMx = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_OKFbrgyclMx();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_OKFbrgyclMx);
				}
				return this.iDB_PingBiao_Eval_OKFbrgyclMx;
			}
		}

		/// <summary>
		/// Cache for the property below.
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_QuFeiCheck;

		/// <summary>
		/// Same split again: cached dedicated classes for "1", "5", "6", "7" and the default; fresh
		/// plain base objects for "2", "3" and "4".
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_QuFeiCheck
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_QuFeiCheck == null)
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_QuFeiCheck");
						if (outDllType != null)
						{
							this.iDB_PingBiao_Eval_QuFeiCheck = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_QuFeiCheck == null)
						{
							this.iDB_PingBiao_Eval_QuFeiCheck = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_QuFeiCheck();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QuFeiCheck);
					}
					return this.iDB_PingBiao_Eval_QuFeiCheck;
				}
				// Uncached for this type.
				if (this.ProjectType == "2")
				{
					QingBiaoBase qingBiaoBase = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase);
					return qingBiaoBase;
				}
				if (this.ProjectType == "3")
				{
					QingBiaoBase qingBiaoBase2 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase2);
					return qingBiaoBase2;
				}
				if (this.ProjectType == "4")
				{
					QingBiaoBase qingBiaoBase3 = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase3);
					return qingBiaoBase3;
				}
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_QuFeiCheck == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_QuFeiCheck");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_QuFeiCheck = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_QuFeiCheck == null)
						{
							this.iDB_PingBiao_Eval_QuFeiCheck = new Eco_TD.DB_PingBiao_Eval_QuFeiCheck();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QuFeiCheck);
					}
					return this.iDB_PingBiao_Eval_QuFeiCheck;
				}
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_QuFeiCheck == null)
					{
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_QuFeiCheck");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_QuFeiCheck = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_QuFeiCheck == null)
						{
							this.iDB_PingBiao_Eval_QuFeiCheck = new CynoVio.DB_PingBiao_Eval_QuFeiCheck();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QuFeiCheck);
					}
					return this.iDB_PingBiao_Eval_QuFeiCheck;
				}
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_QuFeiCheck == null)
					{
						Type outDllType4 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_QuFeiCheck");
						if (outDllType4 != null)
						{
							this.iDB_PingBiao_Eval_QuFeiCheck = (Activator.CreateInstance(outDllType4) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_QuFeiCheck == null)
						{
							this.iDB_PingBiao_Eval_QuFeiCheck = new Eco_DL.DB_PingBiao_Eval_QuFeiCheck();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QuFeiCheck);
					}
					return this.iDB_PingBiao_Eval_QuFeiCheck;
				}
				// Default branch mirroring "1".
				if (this.iDB_PingBiao_Eval_QuFeiCheck == null)
				{
					Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_QuFeiCheck");
					if (outDllType5 != null)
					{
						this.iDB_PingBiao_Eval_QuFeiCheck = (Activator.CreateInstance(outDllType5) as QingBiaoBase);
					}
					if (this.iDB_PingBiao_Eval_QuFeiCheck == null)
					{
						this.iDB_PingBiao_Eval_QuFeiCheck = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_QuFeiCheck();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_QuFeiCheck);
				}
				return this.iDB_PingBiao_Eval_QuFeiCheck;
			}
		}

		/// <summary>
		/// Cache for the property below, used by every branch except "4".
		/// </summary>
		private QingBiaoBase iDB_PingBiao_Eval_MathErrors;

		/// <summary>
		/// Covers more project types than most properties. "2" and "3" get dedicated, cached
		/// classes from Eco_JT and Eco_SL, and "5", "6" and "7" from their own namespaces. "1" and
		/// the default use the root name with the Eco fallback. Only "4" gets an uncached plain
		/// QingBiaoBase.
		/// </summary>
		public QingBiaoBase DB_PingBiao_Eval_MathErrors
		{
			get
			{
				if (this.ProjectType == "1")
				{
					if (this.iDB_PingBiao_Eval_MathErrors == null)
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_MathErrors");
						if (outDllType != null)
						{
							this.iDB_PingBiao_Eval_MathErrors = (Activator.CreateInstance(outDllType) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_MathErrors == null)
						{
							this.iDB_PingBiao_Eval_MathErrors = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_MathErrors();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_MathErrors);
					}
					return this.iDB_PingBiao_Eval_MathErrors;
				}
				// Looked up under the Eco_JT namespace, falling back to the Eco_JT built-in class.
				if (this.ProjectType == "2")
				{
					if (this.iDB_PingBiao_Eval_MathErrors == null)
					{
						Type outDllType2 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_JT.DB_PingBiao_Eval_MathErrors");
						if (outDllType2 != null)
						{
							this.iDB_PingBiao_Eval_MathErrors = (Activator.CreateInstance(outDllType2) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_MathErrors == null)
						{
							this.iDB_PingBiao_Eval_MathErrors = new Eco_JT.DB_PingBiao_Eval_MathErrors();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_MathErrors);
					}
					return this.iDB_PingBiao_Eval_MathErrors;
				}
				// Looked up under the Eco_SL namespace, falling back to the Eco_SL built-in class.
				if (this.ProjectType == "3")
				{
					if (this.iDB_PingBiao_Eval_MathErrors == null)
					{
						Type outDllType3 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_SL.DB_PingBiao_Eval_MathErrors");
						if (outDllType3 != null)
						{
							this.iDB_PingBiao_Eval_MathErrors = (Activator.CreateInstance(outDllType3) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_MathErrors == null)
						{
							this.iDB_PingBiao_Eval_MathErrors = new Eco_SL.DB_PingBiao_Eval_MathErrors();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_MathErrors);
					}
					return this.iDB_PingBiao_Eval_MathErrors;
				}
				// Uncached: each read builds and initializes a new base object.
				if (this.ProjectType == "4")
				{
					QingBiaoBase qingBiaoBase = new QingBiaoBase();
					this.InitQingBiaoBase(qingBiaoBase);
					return qingBiaoBase;
				}
				if (this.ProjectType == "5")
				{
					if (this.iDB_PingBiao_Eval_MathErrors == null)
					{
						Type outDllType5 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_TD.DB_PingBiao_Eval_MathErrors");
						if (outDllType5 != null)
						{
							this.iDB_PingBiao_Eval_MathErrors = (Activator.CreateInstance(outDllType5) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_MathErrors == null)
						{
							this.iDB_PingBiao_Eval_MathErrors = new Eco_TD.DB_PingBiao_Eval_MathErrors();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_MathErrors);
					}
					return this.iDB_PingBiao_Eval_MathErrors;
				}
				if (this.ProjectType == "6")
				{
					if (this.iDB_PingBiao_Eval_MathErrors == null)
					{
						Type outDllType6 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.CynoVio.DB_PingBiao_Eval_MathErrors");
						if (outDllType6 != null)
						{
							this.iDB_PingBiao_Eval_MathErrors = (Activator.CreateInstance(outDllType6) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_MathErrors == null)
						{
							this.iDB_PingBiao_Eval_MathErrors = new CynoVio.DB_PingBiao_Eval_MathErrors();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_MathErrors);
					}
					return this.iDB_PingBiao_Eval_MathErrors;
				}
				if (this.ProjectType == "7")
				{
					if (this.iDB_PingBiao_Eval_MathErrors == null)
					{
						Type outDllType7 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.Eco_DL.DB_PingBiao_Eval_MathErrors");
						if (outDllType7 != null)
						{
							this.iDB_PingBiao_Eval_MathErrors = (Activator.CreateInstance(outDllType7) as QingBiaoBase);
						}
						if (this.iDB_PingBiao_Eval_MathErrors == null)
						{
							this.iDB_PingBiao_Eval_MathErrors = new Eco_DL.DB_PingBiao_Eval_MathErrors();
						}
						this.InitQingBiaoBase(this.iDB_PingBiao_Eval_MathErrors);
					}
					return this.iDB_PingBiao_Eval_MathErrors;
				}
				// Default branch mirroring "1".
				if (this.iDB_PingBiao_Eval_MathErrors == null)
				{
					Type outDllType8 = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_MathErrors");
					if (outDllType8 != null)
					{
						this.iDB_PingBiao_Eval_MathErrors = (Activator.CreateInstance(outDllType8) as QingBiaoBase);
					}
					if (this.iDB_PingBiao_Eval_MathErrors == null)
					{
						this.iDB_PingBiao_Eval_MathErrors = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_MathErrors();
					}
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_MathErrors);
				}
				return this.iDB_PingBiao_Eval_MathErrors;
			}
		}

		/// <summary>
		/// Typed as the Eco class rather than QingBiaoBase, so callers reach its members without a
		/// cast. The field is filled on the first read, whatever the project type.
		/// </summary>
		private Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_ExternCheck iDB_PingBiao_Eval_ExternCheck;

		/// <summary>
		/// Only project type "1" consults the external assembly; every other value, including null,
		/// goes straight to the built-in Eco class. The project type test sits inside the null
		/// check, so one cached object serves every type.
		/// </summary>
		public Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_ExternCheck DB_PingBiao_Eval_ExternCheck
		{
			get
			{
				if (this.iDB_PingBiao_Eval_ExternCheck == null)
				{
					if (this.ProjectType == "1")
					{
						Type outDllType = this.GetOutDllType("QDPDFWriterDlg.QingBiao.DB_PingBiao_Eval_ExternCheck");
						if (outDllType != null)
						{
							// The external type must be, or derive from,
							// Eco.DB_PingBiao_Eval_ExternCheck; otherwise the cast yields null and
							// the built-in class below is used.
							this.iDB_PingBiao_Eval_ExternCheck = (Activator.CreateInstance(outDllType) as Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_ExternCheck);
						}
					}
					// Reached for every type other than "1", and for type "1" when the external
					// lookup or cast produced nothing.
					if (this.iDB_PingBiao_Eval_ExternCheck == null)
					{
						this.iDB_PingBiao_Eval_ExternCheck = new Alvorio.PingBiao.QingBiao.Eco.DB_PingBiao_Eval_ExternCheck();
					}
					// Initialization happens once, inside the null check, so later reads skip it.
					this.InitQingBiaoBase(this.iDB_PingBiao_Eval_ExternCheck);
				}
				return this.iDB_PingBiao_Eval_ExternCheck;
			}
		}

		/// <summary>
		/// Stores the five arguments, locates QDPDFWriterDlg.dll, then builds all six
		/// configurations. No product is created here, because every property creates its object on
		/// first read. The configurations must exist before any property is read, since
		/// InitQingBiaoBase hands them to each product.
		/// </summary>
		public QingBiaoFactory(string BiaoDuanGuid, Database db, DbConnection conn, string DQInfo, string ProjectType)
		{
			this.BiaoDuanGuid = BiaoDuanGuid;
			this.db = db;
			this.conn = conn;
			this.DQInfo = DQInfo;
			this.ProjectType = ProjectType;
			// During an ASP.NET request HttpContext.Current is set, and the DLL is expected in the
			// application's bin folder. Outside a request, the folder of the assembly that defines
			// this factory is used instead.
			if (HttpContext.Current != null)
			{
				// Server.MapPath turns the virtual "~/bin" into a physical folder; the file name
				// is then appended with a forward slash.
				this.dllPath = HttpContext.Current.Server.MapPath("~/bin") + "/QDPDFWriterDlg.dll";
			}
			else
			{
				// base.GetType() resolves to object.GetType, so this is the runtime type of this
				// factory, and Location is the path of the loaded assembly file that defines it.
				// Example: if that file sits in folder D, GetDirectoryName returns D and the
				// expected path becomes D followed by a backslash and QDPDFWriterDlg.dll.
				string text = base.GetType().Assembly.Location;
				text = System.IO.Path.GetDirectoryName(text);
				this.dllPath = text + "\\QDPDFWriterDlg.dll";
			}
			// Clearing the path makes GetOutDllType return null unless QDassembly defines the
			// type, so every property falls back to its built-in class.
			if (!System.IO.File.Exists(this.dllPath))
			{
				this.dllPath = "";
			}
			// The first argument is true only when the connection string contains the ACE OLE DB
			// 12.0 provider name, in any letter case, because the string is lower-cased before the
			// Contains test. Each configuration is constructed and immediately initialized before
			// the next one is built.
			this.QingBiaoCfg = new QingBiaoConfig(conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfg.Init();
			this.QingBiaoCfgJT = new QingBiaoConfigJT(conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfgJT.Init();
			this.QingBiaoCfgSL = new QingBiaoConfigSL(conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfgSL.Init();
			this.QingBiaoCfgTL = new QingBiaoConfigTL(conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfgTL.Init();
			this.QingBiaoCfgTD = new QingBiaoConfigTD(conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfgTD.Init();
			this.QingBiaoCfgDL = new QingBiaoConfigDL(conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfgDL.Init();
		}

		/// <summary>
		/// Works like the other constructor, with two differences. assmblyPath supplies an extra
		/// candidate location for the DLL, and the resolved dllPath is passed to each
		/// configuration's constructor.
		/// </summary>
		public QingBiaoFactory(string assmblyPath, string BiaoDuanGuid, Database db, DbConnection conn, string DQInfo, string ProjectType)
		{
			this.BiaoDuanGuid = BiaoDuanGuid;
			this.db = db;
			this.conn = conn;
			this.DQInfo = DQInfo;
			this.ProjectType = ProjectType;
			// During a web request assmblyPath is ignored; the bin folder path is the only
			// candidate, and it is cleared below if the file is missing.
			if (HttpContext.Current != null)
			{
				this.dllPath = HttpContext.Current.Server.MapPath("~/bin") + "/QDPDFWriterDlg.dll";
			}
			else
			{
				string text = base.GetType().Assembly.Location;
				text = System.IO.Path.GetDirectoryName(text);
				this.dllPath = text + "\\QDPDFWriterDlg.dll";
				// Outside a web request, assmblyPath replaces the default location only when no
				// DLL sits beside this assembly. Example: with no file in the assembly folder and
				// assmblyPath naming an existing file, dllPath becomes assmblyPath. If that file
				// does not exist either, the next check clears it.
				if (!System.IO.File.Exists(this.dllPath))
				{
					this.dllPath = assmblyPath;
				}
			}
			// Also clears a null or empty assmblyPath, since File.Exists returns false for those.
			if (!System.IO.File.Exists(this.dllPath))
			{
				this.dllPath = "";
			}
			// The configurations receive dllPath, which may be empty at this point, together with
			// the ACE flag and DQInfo.
			this.QingBiaoCfg = new QingBiaoConfig(this.dllPath, conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfg.Init();
			this.QingBiaoCfgJT = new QingBiaoConfigJT(this.dllPath, conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfgJT.Init();
			this.QingBiaoCfgSL = new QingBiaoConfigSL(this.dllPath, conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfgSL.Init();
			this.QingBiaoCfgTL = new QingBiaoConfigTL(this.dllPath, conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfgTL.Init();
			this.QingBiaoCfgTD = new QingBiaoConfigTD(this.dllPath, conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfgTD.Init();
			this.QingBiaoCfgDL = new QingBiaoConfigDL(this.dllPath, conn.ConnectionString.ToLower().Contains("ace.oledb.12.0"), DQInfo);
			this.QingBiaoCfgDL.Init();
		}

		/// <summary>
		/// Connects a newly created product to this factory's shared state. Every property calls
		/// this once for each object it creates, including the uncached plain QingBiaoBase objects
		/// returned for some project types.
		/// </summary>
		private void InitQingBiaoBase(QingBiaoBase QingBiaoBase)
		{
			// The configuration properties are assigned before Init so that they are already in
			// place on the product when Init runs.
			QingBiaoBase.QingBiaoCfg = this.QingBiaoCfg;
			QingBiaoBase.QingBiaoCfgJT = this.QingBiaoCfgJT;
			QingBiaoBase.QingBiaoCfgSL = this.QingBiaoCfgSL;
			QingBiaoBase.QingBiaoCfgTL = this.QingBiaoCfgTL;
			QingBiaoBase.QingBiaoCfgTD = this.QingBiaoCfgTD;
			QingBiaoBase.QingBiaoCfgDL = this.QingBiaoCfgDL;
			// Gives the product a reference to the factory that created it.
			QingBiaoBase.QingBiaoFactory = this;
			QingBiaoBase.DQInfo = this.DQInfo;
			// Called last, after every property above is assigned, with the bid section key,
			// database and connection stored by the constructor.
			QingBiaoBase.Init(this.BiaoDuanGuid, this.db, this.conn);
		}
	}
}
