/*
 * Wraps a list of abstract app actions; the list starts null.
 */
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace Assets.AppEntities
{
    public class HardDiskAbstractAppActions
    {
        public List<AbstractAppAction> abstractAppActions;
    }
}
