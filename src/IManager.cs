/*
 * Imports List for a manager contract that exposes pay data plus current single and multiple IDs.
 */
using System.Collections.Generic;

public interface IManager
{
	List<IPayData> IData { get; }

	int ICurrentID { get; set; }

	List<int> ICurrentIDs { get; set; }
}
