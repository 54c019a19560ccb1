global using E_ViewVersonType = ViewVersonManager.ViewVersonType;
