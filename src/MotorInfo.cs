/*
 * Loads motor configuration from a local SQLite database into a shared in-memory catalogue. Init
 * creates the database file on first start, then reads the cost, motor and motor-unit tables into
 * the lists of the datamanager singleton, and closes the connection when it is done. Motor and
 * unit rows take their cost objects from the cost list that was loaded before them.
 */
using UnityEngine;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using GameClient;


public class MotorInfo : UData
{

    static string filePath;


    /// <summary>
    /// 存储引擎数据
    /// </summary>
    public MotorData[] Motors;
    /// <summary>
    /// Each MotorInfo owns its own DbAccess; Init opens and closes it within one call.
    /// </summary>
    DbAccess access = new DbAccess();


    static string filename = "TestDb.db";
    /// <summary>
    /// Loads the cost, motor and unit rows into datamanager, in that order (a motor's unlockCost and a unit's buyCost
    /// are positions in costList). The database is made on the first start from the schema and rows shipped in
    /// Resources (TestDb, TestDbRows).
    /// </summary>
    public void Init()
    {
        filePath = System.IO.Path.Combine(Application.persistentDataPath, filename);
        // Existence is checked before OpenDB, so the first-start decision reflects the disk state
        // from before this call opened anything.
        bool isNew = !System.IO.File.Exists(filePath);
        access.OpenDB(filePath);
        if (isNew)
        {
            access.CreateTables(Resources.Load<TextAsset>("TestDb").text, Resources.Load<TextAsset>("TestDbRows").text);
        }
        datamanager data = datamanager.Ins();
        // Clearing first makes a repeated Init replace the catalogue instead of appending
        // duplicate rows.
        data.costList.Clear();
        data.motorList.Clear();
        data.unitList.Clear();
        // ORDER BY costId makes list position follow costId; costList[costId] then finds the
        // matching row only when the ids start at 0 with no gaps, for example ids 0, 1, 2 at
        // positions 0, 1, 2.
        using (SqliteDataReader reader = access.ExecuteQuery("SELECT * FROM cost ORDER BY costId"))
        {
            while (reader.Read()) data.costList.Add(new costinfo().Init(reader));
        }
        using (SqliteDataReader reader = access.ExecuteQuery("SELECT * FROM motor ORDER BY motorId"))
        {
            while (reader.Read()) data.motorList.Add(new motorinfo().Init(reader));
        }
        // Units come back sorted by motorUnitId, then UnitType, then unitGrade, so the units of
        // one motor sit together in grade order.
        using (SqliteDataReader reader = access.ExecuteQuery("SELECT * FROM motorunit ORDER BY motorUnitId, UnitType, unitGrade"))
        {
            while (reader.Read()) data.unitList.Add(new motorunitinfo().Init(reader));
        }
        // Reached only after all three readers have been disposed by their using blocks.
        access.CloseSqlConnection();
    }
    public class datamanager
    {
        /// <summary>
        /// Created on the first Ins call; the same instance then serves every later caller.
        /// </summary>
        public static datamanager _ins;

        public List<costinfo> costList;
        public List<motorinfo> motorList;
        public List<motorunitinfo> unitList;

        datamanager()
        {
            costList = new List<costinfo>();
            motorList = new List<motorinfo>();
            unitList = new List<motorunitinfo>();
            
        }
        public static datamanager Ins()
        {
            if (_ins == null)
            {
                _ins = new datamanager();
                
            }
            return _ins;
        }


    }


    public class costinfo {
        public int costId;
        public CostType type;
        public int value;
        public string payCode;


        public CostInfo ToCostInfo()
        {
            return new CostInfo { type = type, value = value, payCode = payCode };
        }
        public costinfo Init(SqliteDataReader reader)
        {
            costId = (int)reader.GetValue("costId");
            type = (CostType)(int)reader.GetValue("costType");
            value = (int)reader.GetValue("value");
            payCode = (string)reader.GetValue("payCode");
            return this;
        }
    }
    public class motorinfo {
     
        public int motorIndex;
       
        public MotorType motorType;
      
        public string motorName;

        public costinfo unLockCost;
       
        public CostInfo hiredCost;

        
        public CostInfo allUpdateCost;

    
        public CostInfo handselCost;

     
        public CostInfo promoCost;
   
        public bool isShowTip;

        public List<MotorUnit> motorUnits;
     
        public int motorGrade;
       
        public bool isLock;
     
        public bool isHired;
  
        public int hiredTimes;

        public bool isHandsel;
        private int costId;
        public int unitId;
        
        public motorinfo Init(SqliteDataReader reader)
        {
            motorIndex = (int)reader.GetValue("motorId");
            motorType = (MotorType)(int)reader.GetValue("motorType");
            motorName = (string)reader.GetValue("motorName");
            costId = (int)reader.GetValue("unlockCost");
            // Keeps a reference to the shared costinfo, so this motor holds the same object that
            // costList does.
            unLockCost = datamanager.Ins().costList[costId];
            isShowTip = (bool)reader.GetValue("isShowTip");
            unitId = (int)reader.GetValue("motorUnitId");

            return this;
        }

    }

    public class motorunitinfo {

       public float unitValue;

        public CostInfo buyCost;

        public MotorUnitType type;

        public int unitGrade;

        private int costId;
        public motorunitinfo Init(SqliteDataReader reader)
        {
            unitValue = (float)reader.GetValue("unitValue");
            costId = (int)reader.GetValue("buyCost");
            // Unlike motorinfo, a unit gets a fresh CostInfo from ToCostInfo, so changes to it
            // don't touch costList.
            buyCost = datamanager.Ins().costList[costId].ToCostInfo();
            type = (MotorUnitType)(int)reader.GetValue("UnitType");


            return this;
        }
    }
}
