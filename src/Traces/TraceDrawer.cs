/*
 * Draws traffic-signal graphics in the active drawing. StopLine asks the user for two points and
 * draws a stop-line polyline. It moves the line to the route layer and tags it with ZWTraffic
 * XData of type "StopLine", which IntersectionPoints.Get reads to classify crossings. InsertSymbol
 * draws a collision marker inside the caller's transaction, chosen by name: a filled disc, a
 * filled disc inside a ring, or an eight-arm star. Sizes, widths and colours are read from
 * TracesSettings on every call, so settings changed in the dialog apply to later drawings. Each
 * entity goes through Tools.PutEntitiesOnLayer, which creates and unlocks the layer when needed.
 */
using System;
using ZWTraffic.LightsWindow;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZWTraffic.LightsWindow.Utilities;
using Library;
using ZWLibrary;

namespace ZWTraffic.LightsWindow.Traces
{
    class TraceDrawer
    {
        /// <summary>
        /// Draws lines of reservation of individual routes
        /// </summary>
        internal static void StopLine(ITextProvider texts)
        {
            Document doc = ZwSoft.ZwCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor editor = doc.Editor;
            Database database = doc.Database;
            // The XData written at the end of this method needs the application name in the RegApp
            // table, so it is registered first. A repeat call leaves the table as it is.
            XDataManager.registerApp("ZWTraffic", doc.Database);


            PromptPointOptions ppo = new PromptPointOptions("\n"+texts.get("IDS_Lights_StopLine_SPoint")); // Prompt początkowy
            ppo.Keywords.Add(texts.get("IDS_Settings"));
            
            PromptPointResult resstart = editor.GetPoint(ppo);
            // Choosing the settings keyword opens the dialog and then ends the command, because
            // the status is not OK. The user must run it again to place a line with the new
            // settings.
            if (resstart.Status == PromptStatus.Keyword)
            {
                TracesSettings_dlg newsettings = new TracesSettings_dlg(texts);
                newsettings.ShowDialog();
                newsettings.Dispose();
            }
            if (resstart.Status != PromptStatus.OK) return;

            Polyline lineRouteReservation = new Polyline();
            // The start and end widths both come from LineWidth, so the line has an even width, 1
            // unit by default.
            lineRouteReservation.AddVertexAt(0, resstart.Value.As2D(), 0, TracesSettings.LineWidth,TracesSettings.LineWidth);
            ppo = new PromptPointOptions("\n"+texts.get("IDS_Lights_StopLine_EndPoint"));
            // The base point makes the cursor rubber-band from the first point while the end point
            // is picked.
            ppo.UseBasePoint = true;
            ppo.BasePoint = resstart.Value;
            resstart = editor.GetPoint(ppo);
            // Cancelling here drops the polyline before anything is added to the database.
            if (resstart.Status != PromptStatus.OK) return;
            lineRouteReservation.AddVertexAt(1, resstart.Value.As2D(), 0, TracesSettings.LineWidth, TracesSettings.LineWidth);
            lineRouteReservation.Color = TracesSettings.StopLineColor;
            using (Transaction trans = database.TransactionManager.StartTransaction())
            {
                ZWDrawer.Add(lineRouteReservation, trans);
                    // with this server, we put the crossings on the layer which you define
                string layerName ="ZWTraffic_Sygnalizacja_Trasy";
                ObjectIdCollection Lines = new ObjectIdCollection();

                Lines.Add(lineRouteReservation.Id);
                // PutEntitiesOnLayer starts its own transaction, nested in trans, so the layer
                // change commits with the outer transaction on the next line.
                Tools.PutEntitiesOnLayer(layerName, Lines);
                trans.Commit();
            }
            // addXData reopens the entity by its Id in a new transaction, so it runs after the
            // line is committed. Passing null lists stores only the application name and the
            // "StopLine" type, with no points.
            XDataManager.addXData(lineRouteReservation, "StopLine", null, null);
        }
        /// <summary>
        /// Function to insert symbols
        /// </summary>
        /// <param name="typ">Symbol type to be inserted</param>
        /// <param name="point">The point where the symbol should be entered</param>
        /// <param name="tr">Object containing the necessary information to execute the command</param>
        internal static void InsertSymbol(string typ,Point3d point,Transaction tr)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database database = doc.Database;
            
            BlockTable blockTable = (BlockTable)tr.GetObject(database.BlockTableId, OpenMode.ForRead);
            BlockTableRecord blockTableRecord = (BlockTableRecord)tr.GetObject(blockTable[BlockTableRecord.ModelSpace],
                OpenMode.ForWrite);


            // The type names match the markers that IntersectionPoints.Get assigns. Any other
            // value, including null, draws nothing.
            if (typ == "Kolizja_doj")
            {

                Circle circle = new Circle();
                circle.Center = point;
                // With the default SymbolsSize of 2, this gives a disc of radius 1.
                circle.Radius = TracesSettings.SymbolsSize *0.5;
                circle.Color = TracesSettings.TrafficLineColor;
                ZWDrawer.Add(circle, tr);
                string layerName = "ZWTraffic_Sygnalizacja_Trasy";
                ObjectIdCollection ids = new ObjectIdCollection();
                ids.Add(circle.Id);
                Tools.PutEntitiesOnLayer(layerName, ids);

                Hatch hatch = new Hatch();
                hatch.SetHatchPattern(HatchPatternType.PreDefined, "SOLID");
                hatch.Associative = true;
                hatch.Color = TracesSettings.TrafficLineColor;
                ZWDrawer.Add(hatch, tr);
                ids = new ObjectIdCollection();
                ids.Add(hatch.Id);
                Tools.PutEntitiesOnLayer(layerName, ids);
                // The loop is appended after the hatch is in the database, so the circle it bounds
                // must already be added; the fill is evaluated from that loop.
                hatch.AppendLoop(HatchLoopTypes.Outermost, new ObjectIdCollection() { circle.ObjectId });
                // Without evaluation, the solid fill would not be computed from the appended
                // boundary.
                hatch.EvaluateHatch(true);
            }
            else if (typ == "Kolizja_ewak")
            {
               

                Circle bigcircle = new Circle();
                bigcircle.Center = point;
                // The inner filled disc has radius 0.3 × SymbolsSize, which is 0.6 by default,
                // leaving a gap inside the outer ring of radius 1.
                bigcircle.Radius = TracesSettings.SymbolsSize *0.5-TracesSettings.SymbolsSize*0.2;
                bigcircle.Color = TracesSettings.TrafficLineColor;
                ZWDrawer.Add(bigcircle, tr);
                string layerName = "ZWTraffic_Sygnalizacja_Trasy";
                ObjectIdCollection ids = new ObjectIdCollection();
                ids.Add(bigcircle.Id);
                Tools.PutEntitiesOnLayer(layerName, ids);


                Hatch hatch = new Hatch();
                hatch.SetHatchPattern(HatchPatternType.PreDefined, "SOLID");
                hatch.Associative = true;
                hatch.Color = TracesSettings.TrafficLineColor;
                ZWDrawer.Add(hatch, tr);
                ids = new ObjectIdCollection();
                ids.Add(hatch.Id);
                Tools.PutEntitiesOnLayer(layerName, ids);
                hatch.AppendLoop(HatchLoopTypes.Outermost, new ObjectIdCollection() { bigcircle.ObjectId });
                hatch.EvaluateHatch(true);
               
                // This outer ring has no colour set here and no hatch, so it draws as an outline
                // around the filled disc.
                bigcircle = new Circle();
                bigcircle.Center = point;
                bigcircle.Radius = TracesSettings.SymbolsSize*0.5;
                ZWDrawer.Add(bigcircle, tr);
                ids = new ObjectIdCollection();
                ids.Add(bigcircle.Id);
                Tools.PutEntitiesOnLayer(layerName, ids);

            }

            else if (typ == "Kolizja_pojpoj")
            {
                Polyline lineCollision = new Polyline();
                Point2d centre = point.As2D();
                double Leng = TracesSettings.SymbolsSize;
                double W = TracesSettings.LineWidth;
                // The vertices trace a star through the centre: a horizontal stroke, then a
                // vertical one, then two diagonals. The path returns to the centre between
                // strokes, so all eight arms meet there. Each arm is SymbolsSize long, so the star
                // spans 4 × 4 units by default.
                lineCollision.AddVertexAt(0, centre, 0, W, W);
                lineCollision.AddVertexAt(1, new Point2d(centre.X - Leng, centre.Y), 0, W, W);
                lineCollision.AddVertexAt(2, new Point2d(centre.X + Leng, centre.Y), 0, W, W);
                lineCollision.AddVertexAt(3, centre, 0, W, W);
                lineCollision.AddVertexAt(4, new Point2d(centre.X , centre.Y -Leng), 0, W, W);
                lineCollision.AddVertexAt(5, new Point2d(centre.X , centre.Y +Leng), 0, W, W);
                lineCollision.AddVertexAt(6, centre, 0, W, W);   
                lineCollision.AddVertexAt(7, new Point2d(centre.X - Leng, centre.Y + Leng), 0, W, W);
                lineCollision.AddVertexAt(8, new Point2d(centre.X + Leng, centre.Y - Leng), 0, W, W);
                lineCollision.AddVertexAt(9, centre, 0, W, W);
                lineCollision.AddVertexAt(10, new Point2d(centre.X + Leng, centre.Y + Leng), 0, W, W);
                lineCollision.AddVertexAt(11, new Point2d(centre.X - Leng, centre.Y -Leng), 0, W, W);

                // ConstantWidth overrides the per-vertex widths set above, so the arms are 0.1 ×
                // LineWidth wide, which is 0.1 by default.
                lineCollision.ConstantWidth= 0.1*W;
                lineCollision.Color = TracesSettings.TrafficLineColor;
                ZWDrawer.Add(lineCollision, tr);
                string layerName = "ZWTraffic_Sygnalizacja_Trasy";
                ObjectIdCollection ids = new ObjectIdCollection();
                ids.Add(lineCollision.Id);
                Tools.PutEntitiesOnLayer(layerName, ids);


            }
        }

    }
}
