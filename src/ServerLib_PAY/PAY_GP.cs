/*
 * Routes purchases, exit and about/help text through GMGSDK; doInitPayment does nothing.
 * startPayment reads the pending pay log from LogSender and reports the SDK's purchase result to
 * JavaInterface.
 */
namespace ServerLib_PAY
{
	public class PAY_GP : IPay
	{
		public override void doInitPayment()
		{
		}

		public override void startPayment(int _chargeIndex)
		{
            var payLog = LogSender.curPayLog;
            // Without a pending pay log, a default PayLogInfo supplies the type, itemId and path.
            if (payLog == null)
                payLog = new PayLogInfo();

            float fMoney = PaymentManager.instance.getChargeItem(_chargeIndex).money;
            // The flag passed to DoCharge is true only when payLog.type equals 1.
            GMGSDK.DoCharge(_chargeIndex, payLog.type == 1, payLog.itemId, (int)payLog.path, delegate (bool buyResult)
            {
                // The result string is "1" on success and "0" on failure.
                string resultStr = "" + (buyResult ? 1 : 0);
                JavaInterface.self.handleResult(resultStr);
            });
        }

        public override void exitGame()
        {
            GMGSDK.ExitGame();
        }

        public override string getAbout()
        {
            return GMGSDK.user.getAbout();
        }

        public override string getHelp()
        {
            return GMGSDK.user.getHelp();
        }
    }
}
