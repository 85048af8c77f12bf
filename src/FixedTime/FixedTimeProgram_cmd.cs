/*
 * Registers the FixedTimeProgram command, which opens the signal group configuration dialog
 * modally. It also defines a stream group that keeps a name, a list of picked drawing entities
 * with their count, and one Trace per entity. Each Trace is built from that entity's extended data
 * when the group is constructed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;
using ZWLibrary;
using ZWTraffic.LightsWindow.Utilities;
using System.Linq.Expressions;

namespace ZWTraffic.LightsWindow.FixedTime
{
    public class FixedTimeProgram_cmd
    {
        public FixedTimeProgram_cmd() 
        {
        
        }

        [ZwSoft.ZwCAD.Runtime.CommandMethod("FixedTimeProgram")]
        public static void FixedTimeProgram()
        {
            new SignalGroupConfiguration_dlg().ShowDialog();
        }
    }
    internal class StreamGroup
    {
        internal string groupID;
        internal Signal S;
        internal int Intergreen;

        internal int howMuchTraces;
        internal List<Entity> entities;
        private List<Trace> traces;

        /// <summary>
        /// Traces are built at once from GE, so every entity in it must still exist in the active
        /// drawing and carry the data Trace reads. The entities field holds the same list object
        /// that was passed in.
        /// </summary>
        internal StreamGroup(List<Entity> GE, string name)
        {
            groupID = name;

            howMuchTraces = GE.Count;
            entities = GE;
            traces = TracesFromEntities(entities);    
        }
        internal List<Trace> TracesFromEntities(List<Entity> GE)
        {
            List<Trace> traces = new List<Trace>();
            // The entities were picked in transactions that have ended, so each is opened again here.
            using Transaction tr = ZwSoft.ZwCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction();
            foreach(Entity entity in  GE)
            {
                // Each entity is opened again by its Id in this transaction, and the XData read
                // from it feeds a new Trace, so traces keep the order of GE.
                Trace t = new Trace(XDataManager.getXData(tr.GetObject(entity.Id, OpenMode.ForRead) as Entity));
                traces.Add(t);
            }
            return traces;

        }
    }
}
