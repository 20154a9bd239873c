/*
 * Supplies Russian captions to Telerik controls by overriding the localization lookup: each known
 * resource key maps to a fixed string, and any other key is logged as a warning and handed to the
 * base manager. Telerik controls ask for captions key by key through GetStringOverride, so the
 * warning log lists the keys this switch does not cover.
 */
using Telerik.Windows.Controls;

namespace ZalbeNex.Wpf.Controls
{
    public class TelerikLocalizationManager : LocalizationManager
    {
        /// <summary>
        /// One shared logger name for all instances, so unmatched keys from every control land in
        /// the same log category.
        /// </summary>
        private readonly NLog.Logger _logger = NLog.LogManager.GetLogger("TelerikLocalizationManager");

        public override string GetStringOverride(string key)
        {
            // Keys are matched exactly and case-sensitively, so "delete" would not hit the
            // "Delete" case and would reach the default branch.
            switch (key)
            {
                // Grid view group panel and filter dialog captions, including the comparison
                // operator names shown in the filter drop-downs.
                case "GridViewGroupPanelText" : return "Перетащите сюда колонку, по которой хотите группировать";
                case "GridViewClearFilter" : return "Очистка фильтра";
                case "GridViewFilterShowRowsWithValueThat" : return "Выбрать строки значение которых:";
                case "GridViewFilterSelectAll" : return "Выбрать всё";
                case "GridViewFilterContains": return "Содержит";
                case "GridViewFilterEndsWith": return "Оканчивается на";
                case "GridViewFilterIsContainedIn" : return "Содержится в";
                case "GridViewFilterIsEqualTo": return "Равно";
                case "GridViewFilterIsGreaterThan": return "Больше";
                case "GridViewFilterIsGreaterThanOrEqualTo": return "Больше или равно";
                case "GridViewFilterIsLessThan": return "Меньше";
                case "GridViewFilterIsLessThanOrEqualTo": return "Меньше или равно";
                case "GridViewFilterIsNotEqualTo": return "Не равно";
                case "GridViewFilterStartsWith": return "Начинается с";
                case "GridViewFilterAnd": return "И";
                case "GridViewFilter" : return "Фильтровать";
                case "GridViewGroupPanelTopTextGrouped" : return "Сгруппировано по:";
                // Grid row and cell command names, followed by docking pane states such as
                // floating and auto-hide.
                case "ActivateRow" : return "Выбрать строку";
                case "Auto_hide" : return "Скрывать автоматически";
                case "BeginEdit" : return "Начать редактирование";
                case "BeginInsert" : return "Начать вставку";
                case "CancelCellEdit" : return "Отменить редактирование ячейки";
                case "CancelRowEdit" : return "Отметить редакирование строки";
                case "CollapseHierarchyItem" : return "Спрятать дочерние элементы";
                case "CommitEdit" : return "Подтведить редактирование";
                case "Delete" : return "Удалить";
                case "Dockable" : return "Зафиксированное";
                case "ExpandHierarchyItem" : return "Развернуть дочерние элементы";
                case "ExtendSelectionToCurrentUnit" : return "Расширенный выбор текущего элемента";
                case "Floating" : return "Не закрепленное";
                case "Hide" : return "Закрыть";
                case "MoveDown" : return "Вниз";
                case "MoveLeft" : return "Влево";
                case "MoveNext" : return "Следующий";
                case "MovePrevious" : return "Предыдущий";
                case "MoveRight" : return "Вправо";
                case "MoveUp" : return "Вверх";
                case "SelectCurrentItem" : return "Выбрать текущий элемент";
                case "SelectCurrentUnit" : return "Выбрать текущую единицу";
                case "Tabbed_document" : return "Табличный документ";
                case "GridViewFilterMatchCase": return "Учитывать регистр символов";
               // Map control captions: view mode commands and the preset zoom levels from
               // neighborhood up to world.
               case "MapRoadCommand" : return "Сетка дорог";
                case "MapAerialCommand" : return "Элементы ландшафта";
                case "MapBirdseyeCommand" : return "Снимки со спутника";
                case "MapPresetZoomLevelNeighborhood" : return "По соседству";
                case "MapPresetZoomLevelCity" : return "Город";
                case "MapPresetZoomLevelRegion" : return "Регион";
                case "MapPresetZoomLevelState" : return "Область/Край";
case "MapPresetZoomLevelWorld" : return "Мир";
// More filter operators and general editing, date entry and error captions used across several
// controls.
case "GridViewFilterDoesNotContain": return "Не содержит";
case "GridViewFilterOr": return "ИЛИ";
case "Copy": return "Копировать";
case "Paste": return "Вставить";
case "EnterDate": return "Укажите дату";
case "Error": return "Ошибка";
                case "Clock": return "Время";
                // Tree view drag-and-drop hints that tell where a dropped item will be placed
                // relative to the target.
                case "TreeViewDropAfter" : return "Вставить после";
                case "TreeViewDropBefore" : return "Вставить перед";
                case "TreeViewDropIn" : return "Вставить внутри";
                case "TreeViewDropRoot" : return "Вставить в корень";
                // Unknown keys are logged before deferring, so a missing translation shows up in
                // the log even though the control still gets the base lookup result.
                default:
                    _logger.Warn(key);
                    return base.GetStringOverride(key);
            }
        }
    }
}
