/*
 * Provides the traffic trace drawing commands: drawing a new trace polyline, reporting a trace's
 * approach and exit lengths, marking collision points between traces, and drawing a stop line.
 * Each command first calls Init from the base class and stops with a license warning unless it
 * returns OK. A new trace is stored twice. It is drawn as a polyline with an arrowhead on a fixed
 * layer, and saved as XData holding every picked point with a type code: 0 start, 1 approach, 2
 * last approach point, 3 exit, 4 final point. The report command reads those codes back to split
 * the path into its two parts.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZwSoft.ZwCAD.ApplicationServices;  // Application, Document
using ZwSoft.ZwCAD.DatabaseServices;     // Polyline, ObjectId, DBObjectCollection, Transaction
using ZwSoft.ZwCAD.EditorInput;           // Editor, PromptPointOptions, PromptPointResult
using ZwSoft.ZwCAD.Geometry;              // Point3d
using ZwSoft.ZwCAD.Runtime;               // CommandMethodAttribute
using ZWLibrary;
using ZWTraffic.LightsWindow.Utilities;
using Application = ZwSoft.ZwCAD.ApplicationServices.Core.Application;

namespace ZWTraffic.LightsWindow.Traces
{
    /// <summary>
    /// The prompt and message strings come from the inherited texts, which the constructor sets up
    /// by passing a new VTexts to the base class.
    /// </summary>
    public class Traces_cmd : ZWTraffic_Lights_cmd
    {
        public const string _cmdName = "NewTrace";

        [CommandMethod("NewTrace")]
        public void NowaTrasa()
        {
            // Each of the first three commands creates a fresh Traces_cmd and calls the matching
            // run method on it.
            var obj = new Traces_cmd();
            obj.runNowaTrasa();
        }

        [CommandMethod("CheckTraceInfo")]
        public void SprawdzTrasy()
        {
            var obj = new Traces_cmd();
            obj.runSprawdzTrasy();
        }

        [CommandMethod("CheckTraceCollisions")]
        public void PunktyKolizyjne()
        {
            var obj = new Traces_cmd();
            obj.runPunktyKolizyjne();
        }

        public Traces_cmd() : base(new VTexts())
        {
        }

        /// <summary>
        /// Returns the NewTrace name, whichever of this class's commands is running.
        /// </summary>
        public override string cmdname() { return _cmdName; }

        /// <summary>
        /// rozpoczyna rysowanie nowej polilinii traktowanej jako trasa w mapie sygnalizacji świetlnej
        /// </summary>
        private void runNowaTrasa()
        {
            // Init must return OK before anything is drawn; otherwise the localized
            // license-expired warning is shown and the command ends without changing the drawing.
            if (Init() != ErrorStatus.OK)
            {
                MessageBox.Show(texts.get("IDS_LicenseExpired"), "ZWCAD", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;
            Polyline polylinia = new Polyline();
            List<Point3d> trasaDoXData = new List<Point3d>();
            List<short> typDoXData = new List<short>();

            // Index at which the next vertex is appended, kept equal to the number of vertices
            // added so far.
            int nrFragmentu = 0;
            //dodanie rejestracji aplikacji do których zapisane są XData

            XDataManager.registerApp("ZWTraffic", mdiActiveDocument.Database);

            // wybór punktu na wlocie
            PromptPointOptions pPtOpts = new PromptPointOptions("\n" + texts.get("IDS_Lights_Trace_PickStartPointApproach"));
            pPtOpts.UseBasePoint = false;
            // The settings keyword lets the user open the trace settings dialog instead of picking
            // the start point.
            pPtOpts.Keywords.Add(texts.get("IDS_Settings"));

            PromptPointResult pointResult = mdiActiveDocument.Editor.GetPoint(pPtOpts);

            // wybranie punktu początkowego poprzez wpisanie settings, czyli z słowo kluczowe
            if (pointResult.Status == ZwSoft.ZwCAD.EditorInput.PromptStatus.Keyword)
            {
                TracesSettings_dlg dlg = new TracesSettings_dlg(texts);
                dlg.ShowDialog();
                dlg.Dispose();

                // After the dialog closes, the command starts over by recursion, so the width,
                // color and size read from TracesSettings take the new values; Init runs again on
                // that pass.
                runNowaTrasa();
                return;
            }

            // wybranie punktu początkowego
            if (pointResult.Status == PromptStatus.OK)
            {
                trasaDoXData.Add(pointResult.Value);
                typDoXData.Add(0);
                Point2d fragment = new Point2d(pointResult.Value.X, pointResult.Value.Y);
                polylinia.AddVertexAt(nrFragmentu, fragment, 0.0, TracesSettings.LineWidth, TracesSettings.LineWidth);
                nrFragmentu++;

                using (Transaction tr = mdiActiveDocument.Database.TransactionManager.StartTransaction())
                {
                    // A circle of diameter SymbolsSize marks the start point. It is committed at
                    // once and stays in the drawing even if the trace later has too few vertices
                    // to be drawn.
                    Circle ring = new Circle();
                    ring.Center = fragment.As3D();
                    ring.Color = TracesSettings.TrafficLineColor;
                    ring.Radius = TracesSettings.SymbolsSize * 0.5;

                    ZWDrawer.Add(ring, tr);
                    string warstwa = "ZWTraffic_Sygnalizacja_Trasy";
                    ObjectIdCollection ring_id = new ObjectIdCollection();
                    ring_id.Add(ring.Id);
                    Tools.PutEntitiesOnLayer(warstwa, ring_id);

                    tr.Commit();
                }

                bool anotherPoint = true;
                // wybór kolejnych punktów podjazdu
                pPtOpts = new PromptPointOptions("\n" + texts.get("IDS_Lights_Trace_PickPointApproach"));
                pPtOpts.BasePoint = pointResult.Value;
                pPtOpts.UseBasePoint = true;

                // Approach points are collected until the prompt returns anything other than OK,
                // such as Enter or Escape. Each is typed 1, and the rubber-band line is drawn from
                // the previous pick.
                while (anotherPoint)
                {
                    pointResult = mdiActiveDocument.Editor.GetPoint(pPtOpts);
                    pPtOpts.BasePoint = pointResult.Value;
                    if (pointResult.Status != PromptStatus.OK) { anotherPoint = false; break; }

                    trasaDoXData.Add(pointResult.Value);
                    typDoXData.Add(1);
                    fragment = new Point2d(pointResult.Value.X, pointResult.Value.Y);
                    polylinia.AddVertexAt(nrFragmentu, fragment, 0.0, TracesSettings.LineWidth, TracesSettings.LineWidth);
                    nrFragmentu++;
                }
                // The last approach entry is retyped 2; if no point was picked after the start,
                // the start itself becomes type 2. For example, a start, two approach points and
                // three exit points give 0, 1, 2, 3, 3, 4.
                typDoXData[typDoXData.Count - 1] = 2;

                anotherPoint = true;
                pPtOpts.Message = "\n" + texts.get("IDS_Lights_Trace_PickPointEvac");
                pPtOpts.BasePoint = trasaDoXData[trasaDoXData.Count - 1];

                while (anotherPoint)
                {
                    pointResult = mdiActiveDocument.Editor.GetPoint(pPtOpts);
                    pPtOpts.BasePoint = pointResult.Value;
                    if (pointResult.Status != PromptStatus.OK) { anotherPoint = false; break; }

                    trasaDoXData.Add(pointResult.Value);
                    typDoXData.Add(3);
                    fragment = new Point2d(pointResult.Value.X, pointResult.Value.Y);
                    polylinia.AddVertexAt(nrFragmentu, fragment, 0.0, TracesSettings.LineWidth, TracesSettings.LineWidth);
                    nrFragmentu++;
                }
                // The same retyping marks the last exit point 4. If no exit point was picked, the
                // type 2 entry is overwritten by 4 instead.
                typDoXData[typDoXData.Count - 1] = 4;

                // A trace with only its start point is not drawn; only a message is written, and
                // the start circle already added remains.
                if (polylinia.NumberOfVertices > 1)
                {
                    // strzałki!!
                    Point3d p0 = polylinia.GetPoint3dAt(polylinia.NumberOfVertices - 1);
                    // To form the arrowhead, the direction at the end vertex is normalized and a
                    // point 4 + SymbolsSize back along it is inserted before the end. The segment
                    // from that point to the end tapers from 1.5 × SymbolsSize to zero width. With
                    // SymbolsSize 2, the arrow is 6 units long and 3 wide at its base.
                    Vector3d vektor = polylinia.GetFirstDerivative(p0);
                    vektor = vektor.GetNormal();
                    Point3d p1 = p0 - (vektor * (4 + TracesSettings.SymbolsSize));
                    polylinia.AddVertexAt(polylinia.NumberOfVertices - 1, new Point2d(p1.X, p1.Y), 0.0, TracesSettings.SymbolsSize * 1.5, 0.0);

                    using (Transaction tr = mdiActiveDocument.Database.TransactionManager.StartTransaction())
                    {
                        polylinia.Color = TracesSettings.TrafficLineColor;
                        ZWDrawer.Add(polylinia, tr);
                        tr.Commit();
                    }
                    string warstwa2 = "ZWTraffic_Sygnalizacja_Trasy";
                    ObjectIdCollection poly_id = new ObjectIdCollection();
                    poly_id.Add(polylinia.Id);
                    Tools.PutEntitiesOnLayer(warstwa2, poly_id);

                    // The XData holds only the picked points and their types, not the extra
                    // arrowhead vertex, so lengths computed from it ignore the arrow.
                    XDataManager.addXData(polylinia, "TrafficLine", trasaDoXData, typDoXData);
                }
                else
                {
                    //komunikat
                    mdiActiveDocument.Editor.WriteMessage("\n" + texts.get("IDS_Lights_Trace_DidntDraw"));
                }
            }
        }
        /// <summary>
        /// pokazuje właściwości wybranej, zarejestrowanej trasy
        /// </summary>
        public void runSprawdzTrasy()
        {
            if (Init() != ErrorStatus.OK)
            {
                MessageBox.Show(texts.get("IDS_LicenseExpired"), "ZWCAD", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;

            //nowy poins do wybrania punktu
            PromptEntityOptions pEntOpts = new PromptEntityOptions("\n" + texts.get("IDS_Lights_Trace_Choose"));

            // Any exception raised while picking, opening or reading the trace is swallowed by the
            // empty catch, and the command then ends with no output.
            try
            {
                //wybrane obiekty i transakcja
                PromptEntityResult sel = mdiActiveDocument.Editor.GetEntity(pEntOpts);

                Entity trasa;
                XData xdane;

                using (Transaction tr = mdiActiveDocument.Database.TransactionManager.StartTransaction())
                {
                    trasa = tr.GetObject(sel.ObjectId, OpenMode.ForWrite) as Entity;
                    xdane = XDataManager.getXData(trasa);
                }

                double dlugoscPodjazdu = 0;
                double dlugoscWyjazdu = 0;
                Point3d startWyjazdu = new Point3d();
                Point3d startPodjazdu = new Point3d();
                // Each segment is counted by the types of its two ends. The approach sums segments
                // from type 0 or 1 to type 1 or 2, and the exit sums segments from type 2 or 3 to
                // type 3 or 4. For types 0, 1, 2, 3, 4 at x = 0, 10, 15, 20, 30, both lengths are
                // 15.
                for (int i = 0; i < xdane.punkt.Count; i++)
                {
                    // na podjeździe
                    if (xdane.typPunktu[i] == 0 || xdane.typPunktu[i] == 1)
                    {
                        // z podjazdu na podjazd lub z podjazdu na toper
                        if (i + 1 < xdane.punkt.Count && (xdane.typPunktu[i + 1] == 1 || xdane.typPunktu[i + 1] == 2))
                        {
                            // dodaj zasięg
                            dlugoscPodjazdu = dlugoscPodjazdu + xdane.punkt[i].DistanceTo(xdane.punkt[i + 1]);
                        }
                    }
                    // na wyjezdzie/zwolnieniu
                    if (xdane.typPunktu[i] == 2 || xdane.typPunktu[i] == 3)
                    {
                        // z wyjazdy na wyjazd lub z wyjazdu na finisz
                        if (i + 1 < xdane.punkt.Count && (xdane.typPunktu[i + 1] == 3 || xdane.typPunktu[i + 1] == 4))
                        {
                            // dodaj zasięg
                            dlugoscWyjazdu = dlugoscWyjazdu + xdane.punkt[i].DistanceTo(xdane.punkt[i + 1]);
                        }
                    }
                    // znajdź punkty startowe
                    if (xdane.typPunktu[i] == 0)
                    {
                        // Start points stay at the origin if no point of the matching type is
                        // found.
                        startPodjazdu = xdane.punkt[i];
                    }
                    // The exit is measured from the type 2 point, so the last approach point ends
                    // the approach and also starts the exit.
                    if (xdane.typPunktu[i] == 2)
                    {
                        startWyjazdu = xdane.punkt[i];
                    }
                }
                // Lengths are printed as unformatted doubles in drawing units, after the start
                // point of each part.
                mdiActiveDocument.Editor.WriteMessage("\n" + texts.get("IDS_Lights_Trace_SPointApproach") + startPodjazdu.ToString() + texts.get("IDS_Lights_Trace_ApproachLen") + dlugoscPodjazdu);
                mdiActiveDocument.Editor.WriteMessage("\n" + texts.get("IDS_Lights_Trace_SPointEvac") + startWyjazdu.ToString() + texts.get("IDS_Lights_Trace_EvacLen") + dlugoscWyjazdu);
            }
            catch { }
        }
        /// <summary>
        /// sprawdza przecięcia tras
        /// </summary>
        public void runPunktyKolizyjne()
        {
            if (Init() != ErrorStatus.OK)
            {
                MessageBox.Show(texts.get("IDS_LicenseExpired"), "ZWCAD", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            Document mdiActiveDocument = Application.DocumentManager.MdiActiveDocument;

            // Each collision point comes paired with a label that is passed to InsertSymbol and
            // echoed to the command line.
            List<(Point3d pkt, string oznaczenie)> collisionPoints = IntersectionPoints.Get(texts);

            //wstawienie bloków punktów kolizyjnych lub komunikat
            if (collisionPoints.Count > 0)
            {
                // All symbols are inserted in one transaction and committed together after the
                // loop, before the count message is written.
                using (Transaction tr = mdiActiveDocument.Database.TransactionManager.StartTransaction())
                {
                    foreach ((Point3d pkt, string oznaczenie) p in collisionPoints)
                    {
                        TraceDrawer.InsertSymbol(p.oznaczenie, p.pkt, tr);
                        mdiActiveDocument.Editor.WriteMessage(p.oznaczenie + " " + p.pkt);
                    }
                    tr.Commit();
                }
                mdiActiveDocument.Editor.WriteMessage("\n" + texts.get("IDS_Lights_Trace_Marked") + collisionPoints.Count + texts.get("IDS_Lights_Trace_Collisions"));
            }
            else
            {
                mdiActiveDocument.Editor.WriteMessage("\n" + texts.get("IDS_Lights_Trace_NoCollisions"));
            }
        }

        [CommandMethod("NewStopLine")]
        public void StopLine()
        {
            // Unlike the three commands above, this one runs on the instance it is invoked on
            // rather than on a new Traces_cmd. After the license check, it hands the whole
            // interaction to TraceDrawer.StopLine.
            if (Init() != ErrorStatus.OK)
            {
                MessageBox.Show(texts.get("IDS_LicenseExpired"), "ZWCAD", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            TraceDrawer.StopLine(texts);
        }
    }
}
