/*
 * Plays a vehicle's recorded route inside a docked tool window and charts its sensor values. The
 * window holds a player toolbar, a WPF chart hosted in panelCharts and a dashboard strip hosted in
 * panelIndicatroBar. Toolbar clicks go to the WpfRoutePlayer, and the chart's cursor time goes
 * back to it through GraphValueChanged. UpdateChartList builds the list of sensors that can be
 * charted from the device's terminal, and UpdateCharts reads that list, so the list must be built
 * first. The chart toggles save their state to UserSettings, push it to the chart and then call
 * SetGraphsVisibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using AlvaTro.Windows.Stock;
using AlvaTro.Windows.Stock.Data;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Converters.Objects;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Services;
using ZalbeNex.Wpf.Controls;
using Color = System.Windows.Media.Color;
using DataFormats = System.Windows.DataFormats;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;
using Graphics = System.Drawing.Graphics;
using Image = System.Drawing.Image;
using Point = System.Windows.Point;
using Telerik.WinControls.UI.Docking;

namespace ZalbeNex.Core.WpfRoutePlayer
{
    /// <summary>
    /// Represents the WPF Route Player.
    /// </summary>
    public class WpfRoutePlayerForm : ToolWindow
    {
        #region Members

        /// <summary>
        /// The player this form drives. Every toolbar action, the route points that are charted,
        /// and the device, terminal and sensors all come from it.
        /// </summary>
        private readonly WpfRoutePlayer _player;
        /// <summary>
        /// Created once in the constructor and never replaced. UpdateCharts, MiOnlySpeedChartClick
        /// and ClearCharts only swap its data source and setters.
        /// </summary>
        private GraphicControl _graphicControl;
        /// <summary>
        /// Rebuilt by UpdateChartList. UpdateCharts charts only the checked items, in list order,
        /// and that order fixes each graph's field index and colour.
        /// </summary>
        private readonly List<CheckedListItem> _chartList;
        /// <summary>
        /// These three copy the settings read in the constructor, and the toolbar handlers rewrite
        /// each one together with its setting.
        /// </summary>
        private bool _showAllGraphsOnOneChart;
        private bool _calibrateValues;
        private bool _normalizeGraphs;
        /// <summary>
        /// The number of graphs in the current data: the count of checked items after UpdateCharts,
        /// 1 after the speed-only menu item, and 0 after ClearCharts.
        /// </summary>
        private int _chartsCount;

        /// <summary>
        /// Indexed by graph position in UpdateCharts; with more than nine graphs the colours
        /// repeat from the first.
        /// </summary>
        private readonly Color[] _graphColors =
        {
            Colors.Blue,
            Colors.Red,
            Colors.Chartreuse,
            Colors.Sienna,
            Colors.DeepPink,
            Colors.MediumPurple,
            Colors.DarkOliveGreen,
            Colors.Crimson,
            Colors.RoyalBlue
        };

        public bool IsSpeedDouble { get; set; }

        #endregion
        
        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="WpfRoutePlayerForm"/> class.
        /// </summary>
        /// <param name="player">The <see cref="WpfRoutePlayer"/> object.</param>
        public WpfRoutePlayerForm(WpfRoutePlayer player)
        {
            _player = player;

            // Must run before anything below, because it creates the panels and buttons the next
            // lines use.
            InitializeComponent();

            _chartList = new List<CheckedListItem>();

            // The element hosts place WPF controls inside the WinForms panels. The indicator
            // host's panel starts at height 0, and InitIndicatorBar sets it to 75 or 0.
            _elementHostControl = new ElementHost { Dock = DockStyle.Fill };
            _ehIndicatorHost = new ElementHost
            {
                Dock = DockStyle.Fill,
            };
            panelIndicatroBar.Controls.Add(_ehIndicatorHost);
            panelCharts.Controls.Add(_elementHostControl);

            _showAllGraphsOnOneChart = UserSettings.Default.ShowAllGraphsOnOneChart;
            _calibrateValues = UserSettings.Default.CalibrateGraphValues;
            _normalizeGraphs = UserSettings.Default.NormalizeGraphs;
 
            // The chart takes OneChart and CalibrateValues from the settings here. Normalize is
            // not set at this point and reaches the chart only through BtnNormalizeClick.
            _graphicControl = new GraphicControl();
            _graphicControl.OneChart = UserSettings.Default.ShowAllGraphsOnOneChart;
            _graphicControl.CalibrateValues = UserSettings.Default.CalibrateGraphValues;
            _graphicControl.MouseEnter += GraphicControlMouseEnter;
            _elementHostControl.Child = _graphicControl;

            // Setting CheckState raises CheckStateChanged, which runs BtnShowAllClick and writes
            // the same value back to the settings and the chart, so the chart must exist by now.
            _btnShowAll.CheckState = _showAllGraphsOnOneChart ? CheckState.Checked : CheckState.Unchecked;

            // The chart reports each change of its indicated time here, and GraphValueChanged
            // passes it on to the player.
            _graphicControl.ValueChanged+= GraphValueChanged;

			// Add a contextmenu to graph chart
		    var cmGraph = new System.Windows.Controls.ContextMenu();
            // The only context-menu item replaces whatever is charted with the single speed graph.
            var fItem = new System.Windows.Controls.MenuItem() {Header = "Only speed"};
            
            
		    fItem.Click += (sender, e) => MiOnlySpeedChartClick();
		    cmGraph.Items.Add(fItem);
		    _graphicControl.stockChart.InfoPopupCreationItemContextMenu = cmGraph;

            // A change of terminal or AVL unit rebuilds the sensor list. OnClosed removes both
            // handlers so that the device no longer holds a reference to the closed form.
            _player.Device.TerminalChanged += UpdateChartList;
            _player.Device.AvlUnitChanged += UpdateChartList;
        }

        #endregion

        #region Form's events

        private void WpfRoutePlayerForm_Click(object sender, EventArgs e)
        {
            // Clicking anywhere on the form redraws the map with the routes.
            _player.GisManager.Refresh();            
        }

        /// <summary>
        /// Undoes the two device subscriptions made in the constructor before the base class
        /// finishes closing.
        /// </summary>
        protected override void OnClosed(DockWindowEventArgs e)
        {
            _player.Device.TerminalChanged -= UpdateChartList;
            _player.Device.AvlUnitChanged -= UpdateChartList;

            base.OnClosed(e);
        }
        #endregion


        #region Charts methods

        void StockChart_IndicatedTimeChanged(object sender, IndicatedTimeChangeEventArgs e)
        {

        }

        /// <summary>
        /// The last time the chart reported through GraphValueChanged.
        /// </summary>
        public DateTime IndicatedTime { get; set; }

        private void GraphValueChanged(DateTime dt)
        {
            IndicatedTime = dt;
            // Stores the time before telling the player, so IndicatedTime already holds the new
            // value while the player handles the change.
            _player.GraphIndicatorValueChanged(dt);
        }

        /// <summary>
        /// Fill chart list in the menu
        /// </summary>
        public void UpdateChartList()
        {
            // Clearing first makes repeated calls replace the list instead of appending to it.
            // Items are added as analog sensors, then digital sensors, then sensor groups.
            _chartList.Clear();

            var terminal = _player.Device.Terminal;

            // Add analog sensors to the menu
            var analogSensors = terminal.GetSensorProfileObjects<AnalogSensorCollection, AnalogSensor>();

            foreach (AnalogSensor sensor in analogSensors)
            {
                // Each item starts checked when its sensor has DisplayOnGraphs set, and is
                // disabled when DisplayOnGraphsEnabled is false.
                _chartList.Add(new CheckedListItem(sensor.Name, sensor)
                {
                    IsChecked = sensor.DisplayOnGraphs,
                    Disabled = !sensor.DisplayOnGraphsEnabled
                });
            }

            // Add digital sensors to the menu
            var digitalSensors = terminal.GetSensorProfileObjects<DigitalSensorCollection, DigitalSensor>();

            foreach (DigitalSensor sensor in digitalSensors)
            {
                _chartList.Add(new CheckedListItem(sensor.Name, sensor)
                {
                    IsChecked = sensor.DisplayOnGraphs,
                    Disabled = !sensor.DisplayOnGraphsEnabled
                });
            }

            // Add analog sensors from sensor groups to the menu
            var sensorGroups = terminal.GetSensorProfileObjects<SensorGroupCollection, SensorGroup>();
            // Groups are added after the individual sensors, with the same check and disable
            // rules, using the group's own flags.
            _chartList.AddRange(sensorGroups.Select(sensorGroup => new CheckedListItem(sensorGroup.Name, sensorGroup)
            {
                IsChecked = sensorGroup.DisplayOnGraphs,
                Disabled = !sensorGroup.DisplayOnGraphsEnabled
            }));
        }

        /// <summary>
        /// Hides and empties the chart but leaves _chartList alone, so a later UpdateCharts can
        /// redraw from the same selection.
        /// </summary>
        public void ClearCharts()
        {
            _chartsCount = 0;
            _graphicControl.Visible = false;
            _graphicControl.ClearDataSource();
        }

        /// <summary>
        /// Builds one GraphItem per route point holding one value per checked item, plus one setter
        /// per checked item and a black setter at field 0. With nothing checked, the chart keeps
        /// its previous state.
        /// </summary>
        public void UpdateCharts()
        {
            // A deferred query that is evaluated again each time the axis loop below uses it.
            var analogSensors = _player.Device.Terminal.GetSensorProfileObjects<AnalogSensorCollection, AnalogSensor>().Where(sensor => sensor.DisplayOnGraphs);

            // ToArray fixes the order, so position i here is Values[i] in each item and field i +
            // 1 in the setters.
            var menuItems = _chartList.Where(menuItem => menuItem.IsChecked).ToArray();
            _chartsCount = menuItems.Length;

            if (_chartsCount > 0)
            {
                // Every checked item is cast to AnalogSensor for its value at each route point's ADC
                // values.
                _graphicControl.DataSource = _player.RoutePoints.Select(t => new GraphItem
                {
                    Values = menuItems.Select(menuItem => ((AnalogSensor)menuItem.Data).GetValue(t.Ain)).Cast<object>().ToArray(),
                    Date = t.DateTime,
                    RoutePoint = t
                });

                // Field 0 is reserved for the SensorValueDataSetter appended at the end. Example:
                // with items A and B checked, A gets field 1 in blue and B gets field 2 in red. A
                // tenth item (i = 9) wraps to 9 % 9 = 0 and is drawn blue again.
                _graphicControl.DataSetters = menuItems.Select((menuItem, i) =>
                {
                    // DataSource is the deferred Select assigned above, so this enumeration builds
                    // the GraphItems again for each checked item.
                    var yValues = _graphicControl.DataSource.Select(t => ((AnalogSensor)menuItem.Data).GetValue(t.RoutePoint.Ain)).ToArray();

                    double max = yValues.Max();
                    var min = yValues.Min();

                    // Adds one max and one min per graph, in the same order as the setters.
                    _graphicControl.MaxValues.Add(max);
                    _graphicControl.MinValues.Add(min);

                    // ChartMax and ChartMin come from the data, so each graph's axis spans exactly
                    // the range of its values over the route.
                    return new CustomDataSetter
                    {
                        FieldIndex = i + 1,
                        Title = menuItem.ToString(),
                        LineColor = _graphColors[i % _graphColors.Length],
                        Get = t => ((AnalogSensor)menuItem.Data).GetValue(t.RoutePoint.Ain),
                        GetValueSuffix = () => ((AnalogSensor)menuItem.Data).UnitName,
                        ChartMax = max,
                        ChartMin = min,
                        YearDivisor = 5
                    };
                }).Cast<FieldDataSetter>().Concat(new[]
                {
                    new SensorValueDataSetter { FieldIndex = 0, LineColor = Colors.Black }
                }).ToArray();

                // This walks every item, checked or not, and every match writes the same axis, the
                // first value axis of the first panel. The last matching item therefore sets its
                // title, unit and division.
                foreach (CheckedListItem menuItem in _chartList)
                {                    
                    // Items whose data is not a SensorBase are treated as sensor groups in the
                    // else branch.
                    if (menuItem.Data as SensorBase != null)
                    {
                        var sensorBase = menuItem.Data as SensorBase;
                        // An analog sensor is used only when a sensor of the same name is among
                        // those with DisplayOnGraphs set. SingleOrDefault throws if two such
                        // sensors share the name.
                        if (sensorBase is AnalogSensor && analogSensors.Where(sensor => sensor.Name == sensorBase.Name).SingleOrDefault() != null)
                        {
                            if (sensorBase.DisplayOnGraphs)
                            {
                                var graphAxisValue = _graphicControl.stockChart.StockPanels[0].ValueAxes[0];

                                graphAxisValue.Title = ((AnalogSensor)sensorBase).UnitName;
                                graphAxisValue.ForceShowFirstValue = true;
                                graphAxisValue.UnitName = ((AnalogSensor)sensorBase).UnitName;

                                // Units containing "км/ч" or "rpm" get a minimum division of 10,
                                // and all other units get 1.
                                if (sensorBase.UnitName.Contains("км/ч") || sensorBase.UnitName.Contains("rpm"))
                                {
                                    graphAxisValue.MinimumDivisionValue = 10;
                                }
                                else graphAxisValue.MinimumDivisionValue = 1;
                                
                            }
                        }
                    }
                    else
                    {
                        var member = menuItem.Data as SensorGroup;
                        // The break at the end of the body stops the loop after index 0, so only a
                        // group's first analog sensor can set the axis.
                        for (var i = 0; i < member.AnalogSensors.Count; i++)
                        {
                            var item = member.AnalogSensors[i];
                            if (item is AnalogSensor && item.DisplayOnGraphs)
                            {
                                var graphAxisValue = _graphicControl.stockChart.StockPanels[0].ValueAxes[0];

                                graphAxisValue.Title = item.UnitName;
                                graphAxisValue.ForceShowFirstValue = true;
                                graphAxisValue.UnitName = item.UnitName;

                                if (item.UnitName.Contains("км/ч") || item.UnitName.Contains("rpm"))
                                {
                                    graphAxisValue.MinimumDivisionValue = 10;
                                }
                                else graphAxisValue.MinimumDivisionValue = 1;
                            }
                            break;
                        }
                    }
                }
                // Each call adds one more DataUpdated handler, and each handler resets the period
                // selection to index 0 whenever the chart's data is updated.
                _graphicControl.Visible = true;
                _graphicControl.stockChart.DataUpdated += (sender, e) => _graphicControl.stockChart.SetPeriodSelection(0);
                _graphicControl.SetGraphsVisibility();
            }
        }

        /// <summary>
        /// Sets axis maxima so that visible graphs share one scale. The running maximum is taken
        /// from each graph's item dictionaries under that graph's title, and neighbouring axes are
        /// rescaled by the ratio of earlier maxima to it.
        /// </summary>
        public void NormalizeGraphs(List<double> graphsMax, StockChart chart, List<List<IItem>> itemSources, List<string> graphTitles)
        {
            // Not reset between graphs, so after graph i it holds the largest value seen in every
            // visible graph up to i.
            var currentY = 0.0;
            var tempGraphMaxes = new List<double>();

            for (var i = 0; i < itemSources.Count; i++)
            {
                // Graph i's visibility is read from data set i + 1.
                if(!chart.DataSets[i+1].Graphs[0].Visible) continue;

                foreach (var item in itemSources[i].ToList())
                {
                    // Item contains graphs values in the dictionary
                    var flag = false;
                    // Each item is a dictionary from graph title to value, and only the entry
                    // under this graph's title is compared.
                    foreach (var pair in (Dictionary<string, object>)item)
                    {
                        if (pair.Key != graphTitles[i]) continue;

                        flag = true;

                        if (currentY <= (Double)pair.Value)
                        {
                            currentY = (Double)pair.Value;
                        }
                    }

                    if (!flag) continue;
                }

                // Walks back from i while data sets are visible and stops at the first hidden one
                // or at 0. i - j becomes the axis index set at the end.
                var j = i;
                while (true)
                {
                    if (j > 0)
                    {
                        if (!chart.DataSets[j].Graphs[0].Visible) break;

                        j--;
                    }
                    else
                        break;
                }

                // Normalizing
                if (currentY > 0)
                {
                    // Records the running maximum for this graph, so later graphs can compare
                    // against it.
                    tempGraphMaxes.Add(currentY);

                    // Each earlier maximum rescales a pair of adjacent axes. Example: earlier
                    // maximum 40, currentY 80, and the axis at i - j2 has maximum 100; the else
                    // branch sets the axis before it to 100 * 40 / 80 = 50.
                    for (var j1 = 0; j1 < tempGraphMaxes.Count - 1; j1++)
                    {
                        int j2;
                        for (j2 = i; j2 > 0; j2--)
                        {
                            if (!chart.DataSets[j2].Graphs[0].Visible) break;
                        }
                        
                        // When the walk back ends at i itself there is no earlier axis to pair
                        // with, so the rescale is skipped.
                        if (i - j2 == 0) continue;

                        if (currentY < tempGraphMaxes[j1])
                        {
                            chart.ValueAxes[i - j2].MaximumValue = (chart.ValueAxes[i - j2 - 1].MaximumValue*currentY)/
                                                                    tempGraphMaxes[j1];
                        }
                        else
                        {
                            chart.ValueAxes[i - j2 - 1].MaximumValue = (chart.ValueAxes[i - j2].MaximumValue*
                                                                         tempGraphMaxes[j1])/currentY;
                        }
                    }

                    // The axis found by the walk back takes the running maximum itself.
                    chart.ValueAxes[i - j + 0].MaximumValue = currentY;
                }
            }

            // The chart is marked normalized only when some visible graph had a positive value.
            if(currentY > 0)
                _graphicControl.Normalized = true;
        }

        /// <summary>
        /// Builds the dashboard strip from the route points where ignition is on. It needs a speed
        /// sensor; without one the indicator strip gets no height.
        /// </summary>
        public void InitIndicatorBar(GraphicControl gc)
        {
            // Collects one GraphItem for each route point where ignition is on, and becomes the
            // strip's data source.
            var barSource = new List<GraphItem>();

            // Current terminal
            var terminal = _player.Device.Terminal;

            // Get list of sensors
            var sensors = terminal.GetSensorProfileObjects<SensorCollection, SensorBase>();

            // get index of current speed sensor
            var currentSpeedSensor = sensors.Where(x => x.Name.Contains("Спидометр")).SingleOrDefault();

            // The speed sensor is found by name with SingleOrDefault, so it is null when no name
            // matches and throws when more than one does.
            if (currentSpeedSensor != null)
            {
                // get index of ignition sensor
                var ignitionSensor = sensors.Where(x => x.Name.Contains("Зажигание")).SingleOrDefault();

                GraphicControl indicatorControl;

                // The strip is a separate chart in one-chart mode, hosted in panelIndicatroBar.
                indicatorControl = new GraphicControl();
                indicatorControl.OneChart = true;

                // get source of switched-on ignition
                var ignitionOnSource = _player.RoutePoints.Where(t => ((DigitalSensor)ignitionSensor).DecodeInputState(t.DIG_IO));



                // get list of indicator parameters
                var indicatorsParams = _player.Device.IndicatorsParams.ToList();

                // Names, limits and colours of the indicators, with limits and colours keyed by
                // name. The number of indicators is ModelParameters[0].Value parsed as an integer.
                var indicatorNames = new List<string>();
                var indicatorLimits = new Dictionary<string, string>();
                var indicatorColors = new Dictionary<string, System.Drawing.Color>();

                // get indicator names from list
                for (var i = 0; i < Int32.Parse(_player.Device.ModelParameters[0].Value); i++)
                {
                    // Each indicator's parameters are '|'-separated. Field 12 is its name, field
                    // 13 its limits and field 17 its colour as an ARGB integer. A repeated name
                    // makes Dictionary.Add throw.
                    var indicatorParams = indicatorsParams[i].ParameterValue.Split('|');

                    indicatorNames.Add(indicatorParams[12]);

                    // Limits are comma-separated entries of ';'-separated parts. The first entry
                    // with a non-empty third part gives its second part, so "a;5;x" gives "5"; if
                    // none qualifies, the limit stays empty.
                    var indicatorLimitParams = indicatorParams[13].Split(',').Where(x => !string.IsNullOrEmpty(x)).ToArray();
                    var indicatorLimitValue = "";

                    foreach (var limit in indicatorLimitParams)
                    {
                        var indicatorLimit = limit.Split(';');

                        if (!string.IsNullOrEmpty(indicatorLimit[2]))
                        {
                            indicatorLimitValue = indicatorLimit[1];
                            break;
                        }
                    }

                    indicatorLimits.Add(indicatorParams[12], indicatorLimitValue);
                    indicatorColors.Add(indicatorParams[12], System.Drawing.Color.FromArgb(Int32.Parse(indicatorParams[17])));
                }

                // Any call below that throws, such as Int32.Parse or Double.Parse on text they
                // cannot read, ends the method before the strip is built.
                foreach (var point in ignitionOnSource)
                {
                    var item = new GraphItem();

                    // get flags according to limits
                    var flags = new List<byte>();
                    // One flag byte per analog input of the point.
                    foreach (var param in point.Ain)
                        flags.Add(0);

                    // define flags for each parameters
                    var j = 7;
                    // Each comma-separated entry of ModelParameters[3] that starts with '1' ORs a
                    // flag into byte j / 2. Enum.Parse of "0" or "1" gives the ParamFlags member
                    // with that number. Example: j = 7 sets value 1 in flags[3], and j = 8 sets
                    // value 0 in flags[4].
                    foreach (var limitParam in _player.Device.ModelParameters[3].Value.Split(','))
                    {
                        if (limitParam[0] == '1')
                            flags[j/2] |= (byte)Enum.Parse(typeof(ParamFlags), (j%2).ToString(CultureInfo.InvariantCulture));

                        j ++;
                    }

                    // Characters 6 and 7 of ModelParameters[1] add the high and low flags to the
                    // first input.
                    if (_player.Device.ModelParameters[1].Value[6] == '1')
                        flags[0] |= (byte)ParamFlags.HighFlag;

                    if (_player.Device.ModelParameters[1].Value[7] == '1')
                        flags[0] |= (byte)ParamFlags.LowFlag;

                    // set indicator values
                    item.Values = new object[Int32.Parse(_player.Device.ModelParameters[0].Value)];
                    // Copies each analog value into Values, halved when its own flag byte has
                    // HighFlag set.
                    var k = 0;
                    foreach (var value in point.Ain)
                    {
                        object indicatorValue = value;

                        if ((flags[k] & (byte)ParamFlags.HighFlag) != 0)
                            indicatorValue = value / 2;

                        item.Values[k] = indicatorValue;
                        k ++;
                    }

                    item.Date = point.DateTime;
                    item.RoutePoint = point;

                    // set indicator colors
                    var colors = new List<System.Drawing.Color>();
                    // Colours follow the order of the indicator names and fall back to white.
                    for (var i = 0; i < Int32.Parse(_player.Device.ModelParameters[0].Value); i++)
                    {
                        System.Drawing.Color color;
                        if (!indicatorColors.TryGetValue(indicatorNames[i], out color))
                        {
                            color = System.Drawing.Color.White;
                        }
                        colors.Add(color);
                    }
                    item.Colors = colors;

                    // set indicator names
                    item.Names = new List<string>();
                    foreach (var indicatorName in indicatorNames)
                    {
                        item.Names.Add(indicatorName);
                    }

                    // get limits
                    var limitValues = new List<string>();
                    // Limits follow the same order and fall back to an empty string.
                    for (var i = 0; i < Int32.Parse(_player.Device.ModelParameters[0].Value); i ++)
                    {
                        string limitValue;
                        if (!indicatorLimits.TryGetValue(indicatorNames[i], out limitValue))
                        {
                            limitValue = "";
                        }

                        limitValues.Add(limitValue);
                    }
                    item.Limits = limitValues;

                    // find chemistry level
                    var chemLevel = "";
                    // The loop overwrites chemLevel on every pass, so only the last analog value
                    // decides it.
                    foreach (var param in point.Ain)
                    {
                        chemLevel = IndicatorValueConverter.GetChemistryLevel(param.ToString(CultureInfo.InvariantCulture));
                    }


                    // Packs the flag bytes into one word, high flag on the even bit and low flag
                    // on the odd bit. Input 1 takes bits 0–1, input 0 bits 2–3, inputs 2 to 6 bits
                    // 4–13 and input 7 bits 16–17; bits 14 and 15 are not set here.
                    uint flag = 0;
                    if ((flags[1] & (byte)ParamFlags.HighFlag) != 0)
                        flag |= 1;

                    if ((flags[1] & (byte)ParamFlags.LowFlag) != 0)
                        flag |= 2;

                    if ((flags[0] & (byte)ParamFlags.HighFlag) != 0)
                        flag |= 1 << 2;

                    if ((flags[0] & (byte)ParamFlags.LowFlag) != 0)
                        flag |= 1 << 3;

                    // Brake Pressure
                    if ((flags[2] & (byte)ParamFlags.HighFlag) != 0)
                        flag |= 1 << 4;

                    if ((flags[2] & (byte)ParamFlags.LowFlag) != 0)
                        flag |= 1 << 5;

                    // Fuel Level low
                    if ((flags[3] & (byte)ParamFlags.HighFlag) != 0)
                        flag |= 1 << 6;

                    if ((flags[3] & (byte)ParamFlags.LowFlag) != 0)
                        flag |= 1 << 7;

                    // Break Liner Wear
                    if ((flags[4] & (byte)ParamFlags.HighFlag) != 0)
                        flag |= 1 << 8;

                    if ((flags[4] & (byte)ParamFlags.LowFlag) != 0)
                        flag |= 1 << 9;

                    // Oil Level
                    if ((flags[5] & (byte)ParamFlags.HighFlag) != 0)
                        flag |= 1 << 10;

                    if ((flags[5] & (byte)ParamFlags.LowFlag) != 0)
                        flag |= 1 << 11;

                    // Oil Pressure
                    if ((flags[6] & (byte)ParamFlags.HighFlag) != 0)
                        flag |= 1 << 12;

                    if ((flags[6] & (byte)ParamFlags.LowFlag) != 0)
                        flag |= 1 << 13;

                    // Battery Level
                    if ((flags[7] & (byte)ParamFlags.HighFlag) != 0)
                        flag |= 1 << 16;

                    if ((flags[7] & (byte)ParamFlags.LowFlag) != 0)
                        flag |= 1 << 17;

                    item.WarningFlag = flag;

                    // Has Warning
                    item.WarningCaption = "";
                    // Every SensorFlags pair that matches appends its tag with a trailing comma,
                    // so oil and battery warnings together give "Oil,Bat,".
                    if (((flag & (uint)SensorFlags.Oil) != 0) || ((flag & (uint)SensorFlags.OilLow) != 0))
                        item.WarningCaption += "Oil,";

                    if (((flag & (uint)SensorFlags.OilPressureLow) != 0) || ((flag & (uint)SensorFlags.OilPressureHigh) != 0))
                        item.WarningCaption += "OilP,";

                    if (((flag & (uint)SensorFlags.Fuel) != 0) || ((flag & (uint)SensorFlags.FuelLow) != 0))
                        item.WarningCaption += "Fuel,";

                    if (((flag & (uint)SensorFlags.TempHigh) != 0) || ((flag & (uint)SensorFlags.TempLow) != 0))
                        item.WarningCaption += "Temp,";

                    if (((flag & (uint)SensorFlags.Battery) != 0) || ((flag & (uint)SensorFlags.BatteryLow) != 0))
                        item.WarningCaption += "Bat,";


                    // Fuel Level Scale
                    item.FlGaugeValue  = Double.Parse(item.Values[4].ToString());
                    // Captions take the first four characters of the value's text.
                    item.FlTempCapt    = (item.Values[3].ToString()).Substring(0, 4);

                    // Break Pressure Scale
                    item.BpGaugeValue  = Double.Parse(item.Values[5].ToString())/10;
                    item.BpTempCapt    = (item.Values[5].ToString()).Substring(0, 4);

                    // Temperature
                    item.TempCaption   = (item.Values[0].ToString()).Substring(0, 4);


                    // Temperature Scale
                    if (item.Values[0].ToString() != string.Empty)
                    {
                        // An empty value text gives a temperature gauge of 0 instead of going
                        // through the converter.
                        item.TempGaugeValue = Double.Parse(IndicatorValueConverter.GetTemperatureValue(item.Values[0].ToString()));
                    }
                    else
                    {
                        item.TempGaugeValue = 0.0;
                    }
                                        

                    item.BrlCaption    = (item.Values[1].ToString()).Substring(0, 4);

                    item.CtTempCapt    = (item.Values[2].ToString()).Substring(0, 4);

                    // The last value the sensor yields for the point wins. If it yields none,
                    // Speed stays null and becomes "None" below.
                    foreach (var item1 in currentSpeedSensor.GetValue(point))
                    {
                        item.Speed        = Double.Parse((item1.Value).ToString()).ToString(CultureInfo.InvariantCulture);
                    }

                    foreach (var item1 in ignitionSensor.GetValue(point))
                    {
                        item.IgnitionCaption = item1.Value.ToString();
                    }

                    if (item.Speed == null)
                        item.Speed = "None";

                    if (item.IgnitionCaption == null)
                        item.IgnitionCaption = "None";

                    // The third input feeds the chemistry, air-pressure and rpm captions. The air
                    // pressure is that value divided by 1.5, so 30 gives "20".
                    item.ChemGaugeValue = Double.Parse(item.Values[2].ToString());

                    item.AirPressureValue = (Double.Parse(item.Values[2].ToString()) / 1.5).ToString(CultureInfo.InvariantCulture);
                    item.ChemCaption = (item.Values[2].ToString()).Substring(0, 4);
                    item.ChemLevel = chemLevel;
                    item.AirCaption = (item.Values[2].ToString()).Substring(0, 4);
                    item.RpmCaption = (item.Values[2].ToString()).Substring(0, 4);


                    // Tachometer
                    item.RpmGaugeValue = Double.Parse(IndicatorValueConverter.GetTachoValue(item.Values[6].ToString()));
                    // The tachometer gauge is clamped at 0 from below.
                    if (item.RpmGaugeValue < 0)
                        item.RpmGaugeValue = 0;
           
                    // Any runs the ignition filter over the route points again, once for each
                    // point processed.
                    if (ignitionOnSource.Any() && item != null)
                        barSource.Add(item);
                }

                // The strip is handed its data and hosted, and the main chart gets a reference to
                // it plus the route and the sensors' positions in the sensor list.
                indicatorControl.DataSource = barSource;
                _ehIndicatorHost.Child = indicatorControl;
                _graphicControl.IndicatorControl = indicatorControl;
                _graphicControl.RouteGuid = _player.Device.RouteGuid;
                _graphicControl.CurrentSpeedSensorIndex = sensors.IndexOf(currentSpeedSensor);
                _graphicControl.IgnitionSensorIndex = sensors.IndexOf(ignitionSensor);
                _graphicControl.TachoIndex = sensors.IndexOf(currentSpeedSensor);       // !!!! RPM NOW SAME AS SPEED
                // The indicator strip under the chart is 75 high.
                panelIndicatroBar.Height = 75;

            }
            else
            {
                // Without a speed sensor the strip is collapsed and the main chart gets no
                // indicator control.
                panelIndicatroBar.Height = 0;
            }


        }

        /// <summary>
        /// Maps the ADC value linearly from the calibration's lowest and highest ADC onto its lowest
        /// and highest value. Example: ADC 0 to 1000, values 0 to 80, adc 250 gives 20. It divides by
        /// zero when the lowest ADC equals the highest.
        /// </summary>
        public double GetCalibratedValue(double adc, AnalogSensor sensor)
        {
            double initialCoeff, endCoeff;
            // Values outside the ADC range extrapolate along the same line. With the example
            // calibration in the summary, ADC 1250 gives 100.
            initialCoeff = (adc - sensor.CalibrationPoints.MinAdc)/(sensor.CalibrationPoints.MaxAdc - sensor.CalibrationPoints.MinAdc);
            endCoeff = (initialCoeff - 0) / (1 - 0);
            return (endCoeff * (sensor.CalibrationPoints.Max - sensor.CalibrationPoints.Min)) + sensor.CalibrationPoints.Min;
        }

        private void GraphicControlMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Takes keyboard focus away from whatever element held it once the pointer is over the
            // chart.
            System.Windows.Input.Keyboard.ClearFocus();
        }

        #endregion

        #region toolStrip methods

        /// <summary>
        /// Selects this form.
        /// </summary>
        public void SelectForm()
        {
            // Brings this tool window forward through the host's docking manager.
            _player.Host.DockingManager.ActivateWindow(this);
        }

        /// <summary>
        /// Charts only the item whose text equals "Спидометр", ignoring case. The count is set to 1
        /// before the lookup, so when no such item exists the chart is left cleared and hidden.
        /// Unlike UpdateCharts, the setter gets no ChartMax or ChartMin.
        /// </summary>
        private void MiOnlySpeedChartClick()
        {
            ClearCharts();

            _chartsCount = 1;

            var menuItem1 = _chartList.SingleOrDefault(t => string.Equals("Спидометр", t.ToString(), StringComparison.OrdinalIgnoreCase));

            if (menuItem1 == null)
                return;

            _graphicControl.DataSource = _player.RoutePoints.Select(t => new GraphItem
            {
                Values = new object[] { ((AnalogSensor)menuItem1.Data).GetValue(t.Ain) },
                Date = t.DateTime,
                RoutePoint = t
            });

            _graphicControl.DataSetters = new FieldDataSetter[] 
            {
                new SensorValueDataSetter { FieldIndex = 0, LineColor = Colors.Black },
                new CustomDataSetter
                {
                    FieldIndex = 1,
                    Title = menuItem1.ToString(),
                    LineColor = _graphColors[0],
                    Get = t => ((AnalogSensor)menuItem1.Data).GetValue(t.RoutePoint.Ain),
                    GetValueSuffix = () => ((AnalogSensor)menuItem1.Data).UnitName

                }
            };

            _graphicControl.Visible = true;
            // Like UpdateCharts, this adds another DataUpdated handler each time it runs.
            _graphicControl.stockChart.DataUpdated += (sender, e) => _graphicControl.stockChart.SetPeriodSelection(0);
            _graphicControl.SetGraphsVisibility();
        }
        #endregion
        #region Events Handlers

        /// <summary>
        /// The four transport handlers only forward to the player.
        /// </summary>
        private void TsbSkipBackClick(object sender, EventArgs e)
        {
            _player.SkipBack();
        }

        private void TsbStopClick(object sender, EventArgs e)
        {
            _player.Stop();
        }

        private void TsbPlayClick(object sender, EventArgs e)
        {
            _player.Play();
        }

        private void TsbForwardClick(object sender, EventArgs e)
        {
            _player.SkipForward();
        }

        /// <summary>
        /// Both handlers are removed before one is added, so tsbPlay has exactly one click handler
        /// whichever state it was in; removing a handler that is not attached does nothing. Here
        /// the click starts playing.
        /// </summary>
        public void ShowPlayButton()
        {
            tsbPlay.Image = Properties.Resources.bt_play;
            tsbPlay.Text = Properties.Resources.WpfRoutePlayerForm_Play;
            tsbPlay.Click -= TsbStopClick;
            tsbPlay.Click -= TsbPlayClick;
            tsbPlay.Click += TsbPlayClick;
        }

        /// <summary>
        /// Same swap the other way: the button shows the pause image and its click calls Stop.
        /// </summary>
        public void ShowPauseButton()
        {
            tsbPlay.Image = Properties.Resources.bt_pause;
            tsbPlay.Text = Properties.Resources.WpfRoutePlayerForm_Stop;
            tsbPlay.Click -= TsbStopClick;
            tsbPlay.Click -= TsbPlayClick;
            tsbPlay.Click += TsbStopClick;
        }

        private void TsbSpeedSelectedItemChanged(object sender, EventArgs e)
        {
            // The spin box offers 100% to 400%, and the player receives its selected item as an
            // unsigned value.
            _player.SetSpeed(tsbSpeed.UintSelectedItem);
        }

        /// <summary>
        /// Wired to CheckStateChanged, so it also runs when code sets the state. The designer
        /// starts the button at Indeterminate, so the constructor's Checked or Unchecked is always
        /// a change and always saves the setting again.
        /// </summary>
        private void BtnShowAllClick(object sender, EventArgs e)
        {
            UserSettings.Default.ShowAllGraphsOnOneChart = _showAllGraphsOnOneChart = _btnShowAll.CheckState == CheckState.Checked;

            _graphicControl.OneChart = UserSettings.Default.ShowAllGraphsOnOneChart;
            _graphicControl.SetGraphsVisibility();
        }

        /// <summary>
        /// The button is hidden in the designer, so only code can change this flag.
        /// </summary>
        private void BtnPlayStopsClick(object sender, EventArgs e)
        {
            _player.PlayStops = btnPlayStops.CheckState == CheckState.Checked;
        }

        private void BtnOneChartClick(object sender, EventArgs e)
        {
            // Changes the chart's mode without saving it to the settings. The button is hidden in
            // the designer.
            _graphicControl.OneChart = btnOneChart.CheckState == CheckState.Checked;
            _graphicControl.SetGraphsVisibility();
        }

        private void BtnCalibrateValuesClick(object sender, EventArgs e)
        {
            // Saves the setting, then passes it to the chart and refreshes which graphs are shown.
            UserSettings.Default.CalibrateGraphValues = _calibrateValues = btnCalibrateValues.CheckState == CheckState.Checked;

            _graphicControl.CalibrateValues = UserSettings.Default.CalibrateGraphValues;
            _graphicControl.SetGraphsVisibility();
        }

        private void BtnNormalizeClick(object sender, EventArgs e)
        {
            // Wired to Click rather than CheckedChanged. Because CheckOnClick toggles the state
            // before Click is raised, it reads the new state.
            UserSettings.Default.NormalizeGraphs = _normalizeGraphs = btnNormalize.CheckState == CheckState.Checked;

            _graphicControl.Normalize = UserSettings.Default.NormalizeGraphs;
            _graphicControl.SetGraphsVisibility();
        }

        #endregion

        #region Designer
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip playerToolStrip;
        private System.Windows.Forms.ToolStripButton tsbSkipBack;
        private System.Windows.Forms.ToolStripButton tsbStop;
        private System.Windows.Forms.ToolStripButton tsbPlay;
        private System.Windows.Forms.ToolStripButton tsbSkipForward;
        public System.Windows.Forms.ToolStripButton chartsToolStripButton;
        public ZalbeNex.Controls.DomainUpDownToolStripButton tsbSpeed;
        private System.Windows.Forms.ToolStripButton _btnShowAll;
        private System.Windows.Forms.ToolStripButton btnPlayStops;
        private System.Windows.Forms.ToolStripButton btnOneChart;
        private System.Windows.Forms.ToolStripButton btnCalibrateValues;
        /// <summary>
        /// Docking is applied in reverse order of adding: the toolstrip takes the top, the
        /// indicator panel the bottom, and panelCharts fills the rest.
        /// </summary>
        private System.Windows.Forms.Panel panelCharts;
        private System.Windows.Forms.Panel panelIndicatroBar;
        private System.Windows.Forms.Integration.ElementHost _ehIndicatorHost;
        private System.Windows.Forms.Integration.ElementHost _elementHostControl;
        private System.Windows.Forms.ToolStripButton btnNormalize;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                _graphicControl.Dispose();
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the toolbar, the chart panel and the zero-height indicator panel, and wires the
        /// button events. The hidden buttons are Play With Stops, One Chart and Calibrate.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WpfRoutePlayerForm));
            this.playerToolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbSkipBack = new System.Windows.Forms.ToolStripButton();
            this.tsbStop = new System.Windows.Forms.ToolStripButton();
            this.tsbPlay = new System.Windows.Forms.ToolStripButton();
            this.tsbSkipForward = new System.Windows.Forms.ToolStripButton();
            this.chartsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tsbSpeed = new ZalbeNex.Controls.DomainUpDownToolStripButton();
            this._btnShowAll = new System.Windows.Forms.ToolStripButton();
            this.btnPlayStops = new System.Windows.Forms.ToolStripButton();
            this.btnOneChart = new System.Windows.Forms.ToolStripButton();
            this.btnCalibrateValues = new System.Windows.Forms.ToolStripButton();
            this.btnNormalize = new System.Windows.Forms.ToolStripButton();
            this.panelCharts = new System.Windows.Forms.Panel();
            this.panelIndicatroBar = new System.Windows.Forms.Panel();
            this.playerToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // playerToolStrip
            // 
            this.playerToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.playerToolStrip.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.playerToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSkipBack,
            this.tsbStop,
            this.tsbPlay,
            this.tsbSkipForward,
            this.chartsToolStripButton,
            this.tsbSpeed,
            this._btnShowAll,
            this.btnPlayStops,
            this.btnOneChart,
            this.btnCalibrateValues,
            this.btnNormalize});
            this.playerToolStrip.Location = new System.Drawing.Point(0, 0);
            this.playerToolStrip.Name = "playerToolStrip";
            this.playerToolStrip.Size = new System.Drawing.Size(773, 31);
            this.playerToolStrip.Stretch = true;
            this.playerToolStrip.TabIndex = 6;
            // 
            // tsbSkipBack
            // 
            this.tsbSkipBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSkipBack.Image = global::ZalbeNex.Core.Properties.Resources.bt_rev;
            this.tsbSkipBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSkipBack.Name = "tsbSkipBack";
            this.tsbSkipBack.Size = new System.Drawing.Size(29, 28);
            this.tsbSkipBack.Text = "Rewind";
            this.tsbSkipBack.Click += new System.EventHandler(this.TsbSkipBackClick);
            // 
            // tsbStop
            // 
            this.tsbStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbStop.Image = global::ZalbeNex.Core.Properties.Resources.bt_stop;
            this.tsbStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbStop.Name = "tsbStop";
            this.tsbStop.Size = new System.Drawing.Size(34, 28);
            this.tsbStop.Text = "Stop";
            this.tsbStop.Click += new System.EventHandler(this.TsbStopClick);
            // 
            // tsbPlay
            // 
            this.tsbPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPlay.Image = global::ZalbeNex.Core.Properties.Resources.bt_play;
            this.tsbPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPlay.Name = "tsbPlay";
            this.tsbPlay.Size = new System.Drawing.Size(29, 28);
            this.tsbPlay.Text = "Play";
            this.tsbPlay.Click += new System.EventHandler(this.TsbPlayClick);
            // 
            // tsbSkipForward
            // 
            this.tsbSkipForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSkipForward.Image = global::ZalbeNex.Core.Properties.Resources.bt_ff;
            this.tsbSkipForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSkipForward.Name = "tsbSkipForward";
            this.tsbSkipForward.Size = new System.Drawing.Size(29, 28);
            this.tsbSkipForward.Text = "Next Point";
            this.tsbSkipForward.Click += new System.EventHandler(this.TsbForwardClick);
            // 
            // chartsToolStripButton
            // 
            this.chartsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.chartsToolStripButton.Image = global::ZalbeNex.Core.Properties.Resources.chart;
            this.chartsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chartsToolStripButton.Name = "chartsToolStripButton";
            this.chartsToolStripButton.Size = new System.Drawing.Size(29, 28);
            // 
            // tsbSpeed
            // 
            this.tsbSpeed.DomainUpDown.Items.AddRange(new object[] {
            "100%",
            "200%",
            "300%",
            "400%"});
            this.tsbSpeed.DomainUpDown.Location = new System.Drawing.Point(3, 3);
            this.tsbSpeed.DomainUpDown.Name = "TsbSpeed";
            this.tsbSpeed.DomainUpDown.SelectedIndex = 0;
            this.tsbSpeed.DomainUpDown.Size = new System.Drawing.Size(68, 21);
            this.tsbSpeed.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.tsbSpeed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tsbSpeed.Image = ((System.Drawing.Image)(resources.GetObject("tsbSpeed.Image")));
            this.tsbSpeed.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tsbSpeed.Name = "tsbSpeed";
            this.tsbSpeed.Size = new System.Drawing.Size(74, 28);
            this.tsbSpeed.Text = "100%";
            this.tsbSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbSpeed.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.tsbSpeed.SelectedItemChanged += new System.EventHandler(this.TsbSpeedSelectedItemChanged);
            // 
            // _btnShowAll
            // 
            this._btnShowAll.CheckOnClick = true;
            this._btnShowAll.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this._btnShowAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnShowAll.Image = global::ZalbeNex.Core.Properties.Resources.one_chart;
            this._btnShowAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnShowAll.Name = "btnShowAll";
            this._btnShowAll.Size = new System.Drawing.Size(29, 28);
            this._btnShowAll.Text = "Display All Graphs On One Chart";
            this._btnShowAll.CheckStateChanged += new System.EventHandler(this.BtnShowAllClick);
            // 
            // btnPlayStops
            // 
            this.btnPlayStops.CheckOnClick = true;
            this.btnPlayStops.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPlayStops.Image = global::ZalbeNex.Core.Properties.Resources.off_stops;
            this.btnPlayStops.Name = "btnPlayStops";
            this.btnPlayStops.Size = new System.Drawing.Size(29, 28);
            this.btnPlayStops.Text = "Play With Stops";
            this.btnPlayStops.Visible = false;
            this.btnPlayStops.CheckStateChanged += new System.EventHandler(this.BtnPlayStopsClick);
            // 
            // btnOneChart
            // 
            this.btnOneChart.CheckOnClick = true;
            this.btnOneChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOneChart.Image = ((System.Drawing.Image)(resources.GetObject("btnOneChart.Image")));
            this.btnOneChart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOneChart.Name = "btnOneChart";
            this.btnOneChart.Size = new System.Drawing.Size(29, 28);
            this.btnOneChart.Visible = false;
            this.btnOneChart.CheckedChanged += new System.EventHandler(this.BtnOneChartClick);
            // 
            // btnCalibrateValues
            // 
            this.btnCalibrateValues.CheckOnClick = true;
            this.btnCalibrateValues.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCalibrateValues.Image = ((System.Drawing.Image)(resources.GetObject("btnCalibrateValues.Image")));
            this.btnCalibrateValues.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCalibrateValues.Name = "btnCalibrateValues";
            this.btnCalibrateValues.Size = new System.Drawing.Size(29, 28);
            this.btnCalibrateValues.Visible = false;
            this.btnCalibrateValues.CheckedChanged += new System.EventHandler(this.BtnCalibrateValuesClick);
            // 
            // btnNormalize
            // 
            this.btnNormalize.CheckOnClick = true;
            this.btnNormalize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNormalize.Image = global::ZalbeNex.Core.Properties.Resources.normalize;
            this.btnNormalize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNormalize.Name = "btnNormalize";
            this.btnNormalize.Size = new System.Drawing.Size(29, 28);
            this.btnNormalize.Click += new System.EventHandler(this.BtnNormalizeClick);
            // 
            // panelCharts
            // 
            this.panelCharts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCharts.Location = new System.Drawing.Point(0, 31);
            this.panelCharts.Name = "panelCharts";
            this.panelCharts.Size = new System.Drawing.Size(773, 482);
            this.panelCharts.TabIndex = 7;
            // 
            // panelIndicatroBar
            // 
            this.panelIndicatroBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelIndicatroBar.Location = new System.Drawing.Point(0, 513);
            this.panelIndicatroBar.Name = "panelIndicatroBar";
            this.panelIndicatroBar.Size = new System.Drawing.Size(773, 0);
            this.panelIndicatroBar.TabIndex = 9;
            // 
            // WpfRoutePlayerForm
            // 
            this.ClientSize = new System.Drawing.Size(773, 513);
            this.Controls.Add(this.panelCharts);
            this.Controls.Add(this.panelIndicatroBar);
            this.Controls.Add(this.playerToolStrip);
            this.Icon = global::ZalbeNex.Core.Properties.Resources.player;
            this.Name = "WpfRoutePlayerForm";
            this.Click += new System.EventHandler(this.WpfRoutePlayerForm_Click);
            
            this.playerToolStrip.ResumeLayout(false);
            this.playerToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
