public delegate void CoinPickupEventHandler();
